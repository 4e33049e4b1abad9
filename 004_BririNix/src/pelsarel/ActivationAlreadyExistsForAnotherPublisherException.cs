/*
 * Exception type whose parameterless constructor passes BaseException a fixed message: an
 * activation already exists for another publisher.
 */
namespace pelsarel
{
    public class ActivationAlreadyExistsForAnotherPublisherException : BaseException
    {
        public ActivationAlreadyExistsForAnotherPublisherException()
            : base("Activation already exists for another publisher.")
        {
        }

    }
}
