/*
 * Declares fourteen empty classes named after job operations in the namespace that
 * eBayAPIManager.cs imports; each has only the default constructor.
 */
namespace eBayAPIManager.BulkDataExchangeService {

    // Result types of the completed-event arguments in BulkDataExchangeService.cs; no call reads a member of them.
    public class AbortJobResponse { }
    public class AbortRecurringJobExecutionResponse { }
    public class ActivateRecurringJobResponse { }
    public class CreateRecurringJobResponse { }
    public class CreateUploadJobResponse { }
    public class DeleteRecurringJobResponse { }
    public class GetJobStatusResponse { }
    public class GetJobsResponse { }
    public class GetRecurringJobExecutionHistoryResponse { }
    public class GetRecurringJobExecutionStatusResponse { }
    public class GetRecurringJobsResponse { }
    /// <summary>
    /// Like every class here, these two have no members, so any result data would have to be added
    /// to these declarations.
    /// </summary>
    public class StartDownloadJobResponse { }
    public class StartUploadJobResponse { }
    public class SuspendRecurringJobResponse { }
}
