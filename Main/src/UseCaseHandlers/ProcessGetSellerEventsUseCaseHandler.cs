/*
 * Declares a use case handler that has only an empty constructor and no behaviour.
 */
using Common;

namespace Main.UseCaseHandlers
{
    class ProcessGetSellerEventsUseCaseHandler: BaseUseCaseHandler
    {
        public ProcessGetSellerEventsUseCaseHandler() { }
    }
}
