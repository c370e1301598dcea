namespace FeatureDali207DC
{
  /// <summary>
  /// Fast fade time values the validator checks against; the same limits (5 and 255) as the
  /// DALI 207 MC validator.
  /// </summary>
  public enum FastFadeTimeValues
  {
    NoFade = 5,
    Nonimplemented = 255
  }

  /// <summary>
  /// Dimming curve values the validator checks against; the same limit (2) as the DALI 207 MC
  /// validator.
  /// </summary>
  public enum DimmingCurveValues
  {
    Logarithmic = 2
  }
}
