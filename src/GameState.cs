namespace AdamantAntsXBOX
{
    /// <summary>
    /// The screens that player.gameState names: the logo video, the intro video, the menus,
    /// gameplay, the score screen and the outro video.
    /// </summary>
    public static class GameState
    {
        public const int Intro = 99;
        public const int ProfileLoad = 0;
        public const int MenuOptionsMenu = 1;
        public const int Opening = 3;
        public const int Gameplay = 10;
        public const int Closing = 5;
        public const int Outro = 6;
    }
}
