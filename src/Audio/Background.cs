namespace Assets.Script.Audio
{
    /// <summary>
    /// The menu's background tracks, one per time of day, under Resources/Audio/Background.
    /// </summary>
    public class Background
    {
        private static Background _background;

        public static Background GetBackground()
        {
            if (_background == null)
                _background = new Background();
            return _background;
        }

        /// <summary>
        /// timeOfDay is "morning", "afternoon" or "night".
        /// </summary>
        public string GetBackgroundAudioUrl(string timeOfDay)
        {
            return "Audio/Background/" + timeOfDay;
        }
    }
}
