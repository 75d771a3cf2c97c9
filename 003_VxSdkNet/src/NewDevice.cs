/*
 * Mutable holder for the details needed to add a device: connection settings such as host, IP,
 * port and credentials, identifying strings, a device type and a list of endpoints. The
 * constructor creates only the endpoint list, so Endpoints starts empty while the strings start
 * null, Port starts at 0 and Type starts at its zero value. The setters store values as given. The
 * list setter keeps the caller's reference, so later changes to that list show up here too.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VxSdkNet
{
    public class NewDevice
    {
        private string _driverType;
        public string DriverType
        {
            get
            {
                return _driverType;
            }
            set
            {
                _driverType = value;
            }
        }

        /// <summary>
        /// Created by the constructor so callers can Add endpoints without making a list; the
        /// setter still accepts null or a shared list.
        /// </summary>
        private List<string> _endpoints;
        public List<string> Endpoints
        {
            get
            {
                return _endpoints;
            }
            set
            {
                _endpoints = value;
            }
        }

        private string _host;
        public string Host
        {
            get
            {
                return _host;
            }
            set
            {
                _host = value;
            }
        }

        private string _id;
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        private string _ip;
        public string Ip
        {
            get
            {
                return _ip;
            }
            set
            {
                _ip = value;
            }
        }

        private string _model;
        public string Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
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

        /// <summary>
        /// The password is kept as an ordinary managed string for as long as this object lives.
        /// </summary>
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

        /// <summary>
        /// Any int is stored; 0 and negative values are not rejected here.
        /// </summary>
        private int _port;
        public int Port
        {
            get
            {
                return _port;
            }
            set
            {
                _port = value;
            }
        }

        private string _serial;
        public string Serial
        {
            get
            {
                return _serial;
            }
            set
            {
                _serial = value;
            }
        }

        private bool _shouldAutoCommission;
        public bool ShouldAutoCommission
        {
            // U1 marshals the flag as a single byte; it is false until set.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return _shouldAutoCommission;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                _shouldAutoCommission = value;
            }
        }

        /// <summary>
        /// Starts at the zero value of Device.Types until assigned.
        /// </summary>
        private Device.Types _type;
        public Device.Types Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        private string _username;
        public string Username
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
            }
        }

        private string _vendor;
        public string Vendor
        {
            get
            {
                return _vendor;
            }
            set
            {
                _vendor = value;
            }
        }

        private string _version;
        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }

        public NewDevice()
        {
            _endpoints = new List<string>();
        }
    }
}
