namespace Utility
{
    /// <summary>
    /// Fixed names of the Dipswitch feature group; each value key reads as its own member name.
    /// </summary>
    public class DipswitchFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return "Dipswitch"; }
        }

        public string LongName
        {
            get { return "Dipswitch"; }
        }

        public string ShortName
        {
            get { return "Dipswitch"; }
        }

        public string Settings
        {
            get { return "Settings"; }
        }

        public string Current_Dipswitch_Setting_9
        {
            get { return "Current_Dipswitch_Setting_9"; }
        }

        public string Current_Dipswitch_Setting_8
        {
            get { return "Current_Dipswitch_Setting_8"; }
        }

        public string Current_Dipswitch_Setting_7
        {
            get { return "Current_Dipswitch_Setting_7"; }
        }

        public string Current_Dipswitch_Setting_6
        {
            get { return "Current_Dipswitch_Setting_6"; }
        }

        public string Current_Dipswitch_Setting_5
        {
            get { return "Current_Dipswitch_Setting_5"; }
        }

        public string Current_Dipswitch_Setting_4
        {
            get { return "Current_Dipswitch_Setting_4"; }
        }

        public string Current_Dipswitch_Setting_3
        {
            get { return "Current_Dipswitch_Setting_3"; }
        }

        public string Current_Dipswitch_Setting_2
        {
            get { return "Current_Dipswitch_Setting_2"; }
        }

        public string Current_Dipswitch_Setting_15
        {
            get { return "Current_Dipswitch_Setting_15"; }
        }

        public string Current_Dipswitch_Setting_14
        {
            get { return "Current_Dipswitch_Setting_14"; }
        }

        public string Current_Dipswitch_Setting_13
        {
            get { return "Current_Dipswitch_Setting_13"; }
        }

        public string Current_Dipswitch_Setting_12
        {
            get { return "Current_Dipswitch_Setting_12"; }
        }

        public string Current_Dipswitch_Setting_11
        {
            get { return "Current_Dipswitch_Setting_11"; }
        }

        public string Current_Dipswitch_Setting_10
        {
            get { return "Current_Dipswitch_Setting_10"; }
        }

        public string Current_Dipswitch_Setting_1
        {
            get { return "Current_Dipswitch_Setting_1"; }
        }

        public string Current_Dipswitch_Setting_0
        {
            get { return "Current_Dipswitch_Setting_0"; }
        }
    }
}
