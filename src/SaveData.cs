namespace AdamantAntsXBOX
{
    /// <summary>
    /// The progress kept on the storage device: the highest unlocked level and the bests of each
    /// level, indexed by level number 1 to 12.
    /// </summary>
    public class SaveData
    {
        public int level = 1;
        public int[] bestScore = new int[13];
        public int[] bestSuccess = new int[13];
        public int[] bestMinutes = new int[13];
        public int[] bestSeconds = new int[13];
    }
}
