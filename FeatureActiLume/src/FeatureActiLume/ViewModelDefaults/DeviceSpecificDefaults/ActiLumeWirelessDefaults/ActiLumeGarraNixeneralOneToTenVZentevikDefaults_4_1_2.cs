namespace FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults.ActiLumeWirelessDefaults
{
  /// <summary>
  /// Factory defaults for a general sensor on a 0–10 V Zentevik driver. Region, CalibratedSetpoint
  /// and OccupancyModeOverride use different table entries from the DALI Zentevik set.
  /// </summary>
  public class ActiLumeGarraNixeneralOneToTenVZentevikDefaults_4_1_2 : IActiLumeGarraNixeneralDeviceSpecificDefaults
  {
    public int Region
    {
      get
      {
        return ConstantTable.arr(2);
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
        return ConstantTable.arr(23);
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
        return ConstantTable.arr(2);
      }
    }
  }
}
