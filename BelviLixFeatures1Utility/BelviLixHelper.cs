namespace BelviLixFeatures1Utility
{
    /// <summary>
    /// The add-in's shared helper. The connection view model names it in a using alias; no member
    /// of it is called yet.
    /// </summary>
    public static class BelviLixHelper
    {
    }
}
