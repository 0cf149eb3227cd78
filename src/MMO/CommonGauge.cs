namespace MMO
{
    /// <summary>
    /// Gauge answers (Receive_HeroTransformGauge, Receive_SkillGauge). Type is their type byte:
    /// GET when the gauge was gained, which makes an orb fly to the hero; 0 is a plain update.
    /// </summary>
    public static class CommonGauge
    {
        public enum Type
        {
            GET = 1,
        }
    }
}
