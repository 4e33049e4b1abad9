using Xunit;

// The service, the database and the Forms platform are process-wide singletons.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// No test leaves a service working in the background for the next one.
[assembly: ObdeTec.Tests.WaitForServices]
