namespace TachoDataAccess.Logging
{
    /// <summary>
    /// Lists of pre-defined severities, potential accompanies with larger projects in the future.
    /// </summary>
    public struct Priority
    {
        /// <summary>
        /// Values rise with severity from 0 to 4, so numeric comparisons keep their meaning.
        /// </summary>
        public const int Lowest = 0;
        public const int Low = 1;
        public const int Normal = 2;
        public const int High = 3;
        public const int Highest = 4;
    }

    /// <summary>
    /// Lists of pre-defined categories, should be easier for a developer to decide the proper category.
    /// </summary>
    public struct Category
    {
        /// <summary>
        /// Each value equals its member name.
        /// </summary>
        public const string Info = "Info";
        public const string Activity = "Activity";
        public const string Error = "Error";
        public const string General = "General";
        public const string Trace = "Trace";
    }
}
