namespace AdamantAntsXBOX
{
    /// <summary>
    /// Named values for a flag's type and an ant's action.
    /// </summary>
    public static class GameConstants
    {
        /// <summary>
        /// A flag of type 1 is held by the ants and counts as collected; type 2 can be captured.
        /// </summary>
        public enum FLAG_PROPERTIES
        {
            NOT_USED = 1,
            FLAG_AVAILABLE = 2
        }

        public enum ANT_ACTIONS
        {
            PARACHUTE = 99
        }
    }
}
