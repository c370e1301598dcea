namespace FeatureOwp { static class Constants { public const int Password_Length = 3; } }
