using Xunit;

// The service, the database and the Forms platform are process-wide singletons.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
