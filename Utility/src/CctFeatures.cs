/*
 * Exposes the Cct feature's identity, names and ten value strings as read-only properties. Each
 * getter calls StringResources.Get with a fixed integer key every time it is read, and the class
 * holds no state of its own.
 */
namespace Utility
{
    public class CctFeatures : BaseFeatures, IFeatures
    {
        /// <summary>
        /// FeatureId and ShortName share key 38629, so they return the same string; LongName uses
        /// its own key.
        /// </summary>
        public string FeatureId
        {
            get { return StringResources.Get(38629); }
        }

        public string LongName
        {
            get { return StringResources.Get(38625); }
        }

        public string ShortName
        {
            get { return StringResources.Get(38629); }
        }

        public string Values
        {
            get { return StringResources.Get(34485); }
        }

        public string CctTotalList
        {
            get { return StringResources.Get(38596); }
        }

        /// <summary>
        /// CctValue1 through CctValue10 are separate properties rather than an indexed collection,
        /// so supporting another value means adding another property and key.
        /// </summary>
        public string CctValue1
        {
            get { return StringResources.Get(38459); }
        }

        public string CctValue2
        {
            get { return StringResources.Get(38420); }
        }

        public string CctValue3
        {
            get { return StringResources.Get(38413); }
        }

        public string CctValue4
        {
            get { return StringResources.Get(38502); }
        }

        public string CctValue5
        {
            get { return StringResources.Get(38495); }
        }

        public string CctValue6
        {
            get { return StringResources.Get(38472); }
        }

        public string CctValue7
        {
            get { return StringResources.Get(43425); }
        }

        public string CctValue8
        {
            get { return StringResources.Get(43418); }
        }

        public string CctValue9
        {
            get { return StringResources.Get(43507); }
        }

        public string CctValue10
        {
            get { return StringResources.Get(43500); }
        }

        /// <summary>
        /// The constructor adds nothing beyond what BaseFeatures construction does.
        /// </summary>
        public CctFeatures()
        {
        }
    }
}
