/*
 * Mutable holder for an export request: a name, a password, a format, a list of clips and an
 * alternate storage location. The constructor creates both the location object and an empty clip
 * list, so callers can fill them in place. Either one can still be replaced, or set to null,
 * through its setter.
 */
using System.Collections.Generic;

namespace VxSdkNet
{
    public class NewExport
    {
        private NetworkStorageInfo _alternateLocation;
        public NetworkStorageInfo AlternateLocation
        {
            get
            {
                return _alternateLocation;
            }
            set
            {
                _alternateLocation = value;
            }
        }

        /// <summary>
        /// Each NewExportClip carries its own data source, encoding and time span, so one export
        /// can combine several sources.
        /// </summary>
        private List<NewExportClip> _clips;
        public List<NewExportClip> Clips
        {
            get
            {
                return _clips;
            }
            set
            {
                _clips = value;
            }
        }

        /// <summary>
        /// Format starts at the zero value of Export.Formats until set.
        /// </summary>
        private Export.Formats _format;
        public Export.Formats Format
        {
            get
            {
                return _format;
            }
            set
            {
                _format = value;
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

        private string _password;
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        public NewExport()
        {
            _alternateLocation = new NetworkStorageInfo();
            _clips = new List<NewExportClip>();
        }
    }
}
