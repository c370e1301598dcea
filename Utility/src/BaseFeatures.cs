/*
 * Base class whose only member, OwpExtendedShortName, returns an empty string unless it is
 * overridden.
 */
namespace Utility
{
    public class BaseFeatures
    {
        public virtual string OwpExtendedShortName
        {
            get { return string.Empty; }
        }
    }
}
