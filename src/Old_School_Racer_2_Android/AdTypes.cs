namespace Old_School_Racer_2_Android
{
    /// <summary>
    /// The places an advert is shown: during a run, and either side of the in-game menu.
    /// </summary>
    public enum AdTypes { MainGame, InGameMenuLeft, InGameMenuRight }
}
