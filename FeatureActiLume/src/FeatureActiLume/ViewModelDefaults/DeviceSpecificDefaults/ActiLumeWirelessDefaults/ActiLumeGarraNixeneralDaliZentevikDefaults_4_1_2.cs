namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults
{
  /// <summary>
  /// Fixed factory defaults for a general sensor on a DALI Zentevik driver. The resolver also
  /// returns this class when no driver key matches.
  /// </summary>
  public class ActiLumeGarraNixeneralDaliZentevikDefaults_4_1_2 : IActiLumeGarraNixeneralDeviceSpecificDefaults
  {
    public int Region
    {
      get
      {
        return ConstantTable.arr(0);
      }
    }

    public int Mode
    {
      get
      {
        return ConstantTable.arr(2);
      }
    }

    public int IrChannel
    {
      get
      {
        return ConstantTable.arr(0);
      }
    }

    public int CalibratedSetpoint
    {
      get
      {
        return ConstantTable.arr(30);
      }
    }

    public bool BurnIn
    {
      get
      {
        // Burn-in is always off by default.
        return 0 != 0;
      }
    }

    public int SetpointCorrectionFactor
    {
      get
      {
        return ConstantTable.arr(29);
      }
    }

    public int OccupancyModeOverride
    {
      get
      {
        return ConstantTable.arr(0);
      }
    }
  }
}
