/*
 * Mutable holder for a new monitor: the id of its host device, a name, a number, a layout and a
 * horizontal and vertical resolution. Values are stored as set without checks, so a resolution of
 * 0 or a repeated number is not rejected here.
 */
namespace VxSdkNet
{
    public class NewMonitor
    {
        private string _hostDeviceId;
        public string HostDeviceId
        {
            get
            {
                return _hostDeviceId;
            }
            set
            {
                _hostDeviceId = value;
            }
        }

        /// <summary>
        /// Layout starts at the zero value of Monitor.Layouts until set.
        /// </summary>
        private Monitor.Layouts _layout;
        public Monitor.Layouts Layout
        {
            get
            {
                return _layout;
            }
            set
            {
                _layout = value;
            }
        }

        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        private int _number;
        public int Number
        {
            get
            {
                return _number;
            }
            set
            {
                _number = value;
            }
        }

        /// <summary>
        /// ResolutionX and ResolutionY are independent ints, and nothing ties them to an aspect
        /// ratio.
        /// </summary>
        private int _resolutionX;
        public int ResolutionX
        {
            get
            {
                return _resolutionX;
            }
            set
            {
                _resolutionX = value;
            }
        }

        private int _resolutionY;
        public int ResolutionY
        {
            get
            {
                return _resolutionY;
            }
            set
            {
                _resolutionY = value;
            }
        }
    }
}
