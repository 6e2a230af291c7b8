// Stand-in for the maker's library: the base class of an add-on's configuration.
using System.Drawing;
using Branevik.Lib.Tra;

namespace Branevik.Lib.Manager
{
    public abstract class SharedConfig : TraConfig
    {
        public abstract string ProgramName { get; }

        public abstract Icon ProgramIcon { get; }

        public abstract int LicensingProductId { get; }

        public abstract double LicensingProductVersion { get; }
    }
}
