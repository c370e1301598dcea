/// <summary>
/// Holds a device's two mutable zone ids. ResolveControlZoneId uses ControlZoneId for ocGroup
/// requests and AlternateZoneId for any other kind.
/// </summary>
class ZoneIdPair
{
    ushort ocZone_;
    ushort mwZone_;

    internal ZoneIdPair(ushort ocZone, ushort mwZone)
    {
        ocZone_ = ocZone;
        mwZone_ = mwZone;
    }

    internal ushort ControlZoneId
    {
        get { return ocZone_; }
        set { ocZone_ = value; }
    }

    internal ushort AlternateZoneId
    {
        get { return mwZone_; }
        set { mwZone_ = value; }
    }
}
