namespace Main.ViewModel
{
    /// <summary>
    /// Production is zero here but 4 in the service's ReleaseTypeEnum, so convert between them by
    /// name, not by casting.
    /// </summary>
    public enum ReleaseTypeEnum
    {
        Production, Alpha, Beta, RC1, RC2
    }

    /// <summary>
    /// It specifies the type of runtime environment
    /// </summary>
    public enum RunTimeEnvironmentEnum
    {
        QA,
        Sandbox,
        Production
    }

}
