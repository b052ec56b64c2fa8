using System;
using Main.DataObject;
using Main.Helper;

namespace Main.ViewModel
{
    /// <summary>
    /// Specify the context to specify the action to be taken as part of the command
    /// </summary>
    public enum RunModeEnum
    {
        ComputeCounts,
        ShowProducts,
        ShowSales,
        ShowListings
    }

    /// <summary>
    /// Specify the mdoe used for Custom Item Specifics changes
    /// </summary>
    public enum CISChangeMode
    {
        AddOnly,
        ChangeOnly,
        AddOrChange
    }

    /// <summary>
    /// Specify the command
    /// </summary>
    public enum CommandNameEnum
    {
        Unknown,
        CreateRuleBasedFolder,
        CreateUserManagedFolder,
        CreateSubFolder,
        EditFolder,
        RenameFolder,
        DeleteFolder
    }

    /// <summary>
    /// Between is the only operation here that takes two bounds; the others compare against one
    /// value.
    /// </summary>
    public enum OperationEnum
    {
        EqualTo,
        NotEqualTo,
        LessThan,
        LessThanEqualTo,
        GreaterThan,
        GreaterThanEqualTo,
        Contains,
        DoesNotContain,
        StartingWith,
        NotStartingWith,
        EndingWith,
        NotEndingWith,
        Between
    }

    /// <summary>
    /// Specify the Scheduling Interval Option Type
    /// </summary>
    public enum SchedulingIntervalOptionEnum
    {
        Minutes,
        Hours,
        Days
    }

    /// <summary>
    /// Specify the edition
    /// </summary>
    public enum EditionType
    {
        BasicEdition = 0,
        ProEdition = 1,
        EnterpriseEdition = 2
    }

    public enum CustomFieldType
    {
        Text
    }
}
