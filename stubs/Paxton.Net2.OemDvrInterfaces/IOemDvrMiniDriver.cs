// Stand-in, written for this project, for the host's (Net2) OEM DVR driver interface: only the
// calls the Dranetia EvroNor driver implements. The host creates the driver and calls these.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Paxton.Net2.OemDvrInterfaces
{
    public interface IOemDvrMiniDriver
    {
        string GetSupplierIdentity();

        OemDvrStatus VerifyDvrCredentials(OemDvrConnection connectionInfo);

        /// <summary>Appends the DVR's cameras to the given list.</summary>
        OemDvrStatus GetListOfCameras(OemDvrConnection connectionInfo, List<OemDvrCamera> cameras);

        /// <summary>Plays the requested cameras into the host's panel.</summary>
        OemDvrStatus PlayFootage(OemDvrConnection connectionInfo, OemDvrFootageRequest videoRequest, Panel videoPanel);

        /// <summary>Applies the function to the footage that plays; the speed is in hundredths.</summary>
        OemDvrStatus ControlFootage(OemDvrPlaybackFunction playbackFunction, uint speed);
    }
}
