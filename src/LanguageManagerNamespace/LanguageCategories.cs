namespace LanguageManagerNamespace
{
    /// <summary>
    /// Language categories for the localized_text language table.
    /// </summary>
    public static class LanguageCategories
    {
        /// <summary>
        /// Matches LanguageManager.DEFAULT_CATEGORY.
        /// </summary>
        public const string COMMON     = "COMMON";
    }
}
