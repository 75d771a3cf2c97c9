/*
 * Wraps a native VxDiagnostics structure and exposes its hardware and service health readings as
 * managed objects. Diagnostics owns the native pointer and hands it to DestroyDiagnostics on
 * Dispose. Each list property walks one native array, bounded by its matching count field, and
 * wraps every element in a nested class holding a pointer into that array. The nested wrappers
 * read native memory on every property access instead of copying it, and their own Dispose only
 * clears their pointer. Element wrappers should therefore be used only while the parent
 * Diagnostics is undisposed. Assignments, Eventing and Retention are plain managed value holders
 * unrelated to native memory.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using VxSdk;

namespace VxSdkNet
{
    public class Diagnostics : IDisposable
    {
        /// <summary>
        /// Numbers mirror the native hdd status field. Hdd.Status casts that field directly, so a
        /// native value above 5 appears as an unnamed HddStatus value.
        /// </summary>
        public enum HddStatus
        {
            Unknown = 0,
            Failed = 1,
            Missing = 2,
            Ok = 3,
            Rebuilding = 4,
            Unconfigured = 5
        }

        /// <summary>
        /// Database.Status casts the native status number directly into these values. Anything
        /// outside 0 to 4 passes through unchecked.
        /// </summary>
        public enum DatabaseStatus
        {
            Unknown = 0,
            Failed = 1,
            Ok = 2,
            Rebuilding = 3,
            Recovering = 4
        }

        public enum LoadType
        {
            Unknown = 0,
            Cpu = 1,
            Gpu = 2,
            Memory = 3
        }

        public class Load : IDisposable
        {
            /// <summary>
            /// Points at one element inside the parent's native loads array. This object neither
            /// allocated nor frees that memory.
            /// </summary>
            internal unsafe VxDiagnostics.Load* _load;

            public unsafe Load(VxDiagnostics.Load* load)
            {
                _load = load;
            }

            /// <summary>
            /// Dereferences the native struct on every read, so the value reflects whatever the
            /// native memory holds at that moment, not a snapshot taken at construction.
            /// </summary>
            public unsafe int Percent => (*_load).percent;

            public unsafe LoadType Type => (LoadType) (*_load).type;

            [HandleProcessCorruptedStateExceptions]
            protected virtual unsafe void Dispose(bool disposing)
            {
                // Both branches do the same thing: they only reset the pointer to null. Nothing is
                // released here because the element belongs to the parent's array.
                if (disposing)
                {
                    _load = (VxDiagnostics.Load*) 0;
                }
                else
                {
                    _load = (VxDiagnostics.Load*) 0;
                }
            }

            /// <summary>
            /// Runs the disposing path, then tells the garbage collector that no finalization is
            /// needed for this object.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Unlike the pointer-backed wrappers, these are ordinary settable properties with no link
        /// to native data.
        /// </summary>
        public class Assignments
        {
            public float Bitrate { get; set; }
            public float MaxBitrate { get; set; }

            public int DataSources { get; set; }

            public int MaxDataSources { get; set; }
        }

        public class BackupPower : IDisposable
        {
            /// <summary>
            /// Refers into the parent's backupPowers array; it stays meaningful only while that
            /// array is alive.
            /// </summary>
            internal unsafe VxDiagnostics.BackupPower* _backupPower;
            public unsafe BackupPower(VxDiagnostics.BackupPower* backupPower)
            {
                _backupPower = backupPower;
            }
            public unsafe bool isEnabled => (*_backupPower).isEnabled;

            /// <summary>
            /// Calls ConvertCppString on every read instead of caching the result, so repeated
            /// reads convert repeatedly.
            /// </summary>
            public unsafe string Id => Utils.ConvertCppString(_backupPower->id);
            public unsafe int Remaining => (*_backupPower).remaining;

            [HandleProcessCorruptedStateExceptions]
            protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    _backupPower = (VxDiagnostics.BackupPower*) 0;
                }
                else
                {
                    _backupPower = (VxDiagnostics.BackupPower*) 0;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        public class Database : IDisposable
        {
            /// <summary>
            /// Refers to one entry of the parent's databases array, found by byte offset in
            /// Diagnostics.Databases.
            /// </summary>
            internal unsafe VxDiagnostics.Database* _database;

            public unsafe Database(VxDiagnostics.Database* database)
            {
                _database = database;
            }

            public unsafe DatabaseStatus Status => (DatabaseStatus) (*_database).status;

            public unsafe string Id => Utils.ConvertCppString(_database->id);
            /// <summary>
            /// Read directly from the native statusProgress field each time. Nothing here ties it
            /// to Status or limits its range.
            /// </summary>
            public unsafe int StatusProgress => (*_database).statusProgress;

            [HandleProcessCorruptedStateExceptions]
            protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    _database = (VxDiagnostics.Database*) 0;
                }
                else
                {
                    _database = (VxDiagnostics.Database*) 0;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Plain managed holder; nothing in this class fills it from native diagnostics.
        /// </summary>
        public class Eventing
        {
            public int EventRate { get; set; }
        }

        public class Fan : IDisposable
        {
            /// <summary>
            /// Refers to one entry of the parent's fans array. As with the other element wrappers,
            /// Dispose only nulls this field.
            /// </summary>
            internal unsafe VxDiagnostics.Fan* _fan;

            public unsafe Fan(VxDiagnostics.Fan* fan)
            {
                _fan = fan;
            }

            /// <summary>
            /// Maps the native ok flag. Rpm is read independently, so this flag is not derived from
            /// the speed.
            /// </summary>
            public unsafe bool IsOk => (*_fan).ok;

            public unsafe string Id => Utils.ConvertCppString(_fan->id);
            public unsafe int Rpm => (*_fan).rpm;

            [HandleProcessCorruptedStateExceptions]
            protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    _fan = (VxDiagnostics.Fan*) 0;
                }
                else
                {
                    _fan = (VxDiagnostics.Fan*) 0;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        public class Hdd : IDisposable
        {
            /// <summary>
            /// Refers to one entry of the parent's hdds array, which Diagnostics.Hdds walks element
            /// by element.
            /// </summary>
            internal unsafe VxDiagnostics.Hdd* _hdd;

            public unsafe Hdd(VxDiagnostics.Hdd* hdd)
            {
                _hdd = hdd;
            }

            public unsafe bool IsOk => (*_hdd).ok;

            public unsafe string Id => Utils.ConvertCppString(_hdd->id);
            /// <summary>
            /// Converted from the native model field on each access, like Id.
            /// </summary>
            public unsafe string Model => Utils.ConvertCppString(_hdd->model);
            public unsafe int StatusProgress => (*_hdd).statusProgress;

            /// <summary>
            /// Cast without validation, so unknown native codes surface as unnamed HddStatus
            /// values.
            /// </summary>
            public unsafe HddStatus Status => (HddStatus) (*_hdd).status;

            [HandleProcessCorruptedStateExceptions]
            protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    _hdd = (VxDiagnostics.Hdd*) 0;
                }
                else
                {
                    _hdd = (VxDiagnostics.Hdd*) 0;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        public class Network : IDisposable
        {
            internal unsafe VxDiagnostics.Network* _network;

            public unsafe Network(VxDiagnostics.Network* network)
            {
                _network = network;
            }

            /// <summary>
            /// Converted from the native id on each read.
            /// </summary>
            public unsafe string Id => Utils.ConvertCppString(_network->id);

            /// <summary>
            /// BandwidthTotal and BandwidthUsed are separate native reads taken at different
            /// moments. Any usage ratio is left to the caller.
            /// </summary>
            public unsafe int BandwidthTotal => (*_network).bandwidthTotal;

            public unsafe int BandwidthUsed => (*_network).bandwidthUsed;

            [HandleProcessCorruptedStateExceptions]
            protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    _network = (VxDiagnostics.Network*) 0;
                }
                else
                {
                    _network = (VxDiagnostics.Network*) 0;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        public class Power : IDisposable
        {
            /// <summary>
            /// Refers to one entry of the parent's powers array.
            /// </summary>
            internal unsafe VxDiagnostics.Power* _power;

            public unsafe Power(VxDiagnostics.Power* power)
            {
                _power = power;
            }

            public unsafe string Id => Utils.ConvertCppString(_power->id);

            /// <summary>
            /// Reflects the native ok field at the time of the read.
            /// </summary>
            public unsafe bool IsOk => (*_power).ok;

            [HandleProcessCorruptedStateExceptions]
            protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    _power = (VxDiagnostics.Power*) 0;
                }
                else
                {
                    _power = (VxDiagnostics.Power*) 0;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Plain managed holder like Eventing, with no native backing.
        /// </summary>
        public class Retention
        {
            public int RetentionTime { get; set; }
        }

        public class Storage : IDisposable
        {
            /// <summary>
            /// Refers to one entry of the parent's storages array.
            /// </summary>
            internal unsafe VxDiagnostics.Storage* _storage;

            public unsafe Storage(VxDiagnostics.Storage* storage)
            {
                _storage = storage;
            }

            public unsafe string Id => Utils.ConvertCppString(_storage->id);

            /// <summary>
            /// Mapped straight from the native online flag. Total and Used are still read even when
            /// this is false.
            /// </summary>
            public unsafe bool IsOnline => (*_storage).online;

            public unsafe int Total => (*_storage).total;

            public unsafe int Used => (*_storage).used;

            [HandleProcessCorruptedStateExceptions]
            protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    _storage = (VxDiagnostics.Storage*) 0;
                }
                else
                {
                    _storage = (VxDiagnostics.Storage*) 0;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        public class Temperature : IDisposable
        {
            /// <summary>
            /// Refers to one entry of the parent's temperatures array.
            /// </summary>
            internal unsafe VxDiagnostics.Temperature* _temperature;
            public unsafe Temperature(VxDiagnostics.Temperature* temperature)
            {
                _temperature = temperature;
            }

            public unsafe string Id => Utils.ConvertCppString(_temperature->id);

            public unsafe int Degrees => (*_temperature).degrees;

            /// <summary>
            /// The thresholds are only exposed here. No comparison with Degrees happens in this
            /// class.
            /// </summary>
            public unsafe int ThresholdHigh => (*_temperature).thresholdHigh;

            public unsafe int ThresholdLow => (*_temperature).thresholdLow;

            [HandleProcessCorruptedStateExceptions]
            protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    _temperature = (VxDiagnostics.Temperature*) 0;
                }
                else
                {
                    _temperature = (VxDiagnostics.Temperature*) 0;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }        

        /// <summary>
        /// Owned native structure; every list getter dereferences it, and Dispose releases it.
        /// </summary>
        internal unsafe VxSdk.VxDiagnostics* _diagnostics;

        /// <summary>
        /// Stores the pointer as given. Dispose later passes it to DestroyDiagnostics, so ownership
        /// moves to this object.
        /// </summary>
        public unsafe Diagnostics(VxDiagnostics* vxDiagnostics)
        {
            _diagnostics = vxDiagnostics;
        }

        public unsafe List<BackupPower> BackupPowers
        {
            get
            {
                // Elements are reached by byte offset from the array start. With backupPowersCount
                // 3 and s = sizeof(BackupPower), the wrappers point at base+0, base+s and base+2s.
                // A count of zero or less skips the loop and returns an empty list.
                int backupPowerByteIndex = 0;
                 var backupPowerList = new List<BackupPower>();
                 for (var i = 0; i < _diagnostics->backupPowersCount; i++)
                 {
                     backupPowerList.Add(new BackupPower((VxDiagnostics.BackupPower*) ((byte*) _diagnostics->backupPowers + backupPowerByteIndex)));
                     backupPowerByteIndex += sizeof(VxDiagnostics.BackupPower);
                 }
                return backupPowerList;
            }
        }

        public unsafe List<Database> Databases
        {
            get
            {
                // Each read of Databases builds a fresh list of new wrappers. Wrappers from
                // earlier reads remain separate objects pointing at the same native elements.
                int dbByteIndex = 0;
                 var dbList = new List<Database>();
                 for (var i = 0; i < _diagnostics->databasesCount; i++)
                 {
                     dbList.Add(new Database((VxDiagnostics.Database*) ((byte*) _diagnostics->databases + dbByteIndex)));
                     dbByteIndex += sizeof(VxDiagnostics.Database);
                 }
                return dbList;
            }
        }

        public unsafe List<Fan> Fans
        {
            get
            {
                // Same walk over the fans array. The offset grows by sizeof(Fan) per element, so
                // it must match the native struct layout for each element to line up.
                int fanByteIndex = 0;
                 var fanList = new List<Fan>();
                 for (var i = 0; i < _diagnostics->fansCount; i++)
                 {
                     fanList.Add(new Fan((VxDiagnostics.Fan*) ((byte*) _diagnostics->fans + fanByteIndex)));
                     fanByteIndex += sizeof(VxDiagnostics.Fan);
                 }
                return fanList;
            }
        }

        public unsafe List<Hdd> Hdds
        {
            get
            {
                // Walks hddsCount entries of the hdds array; for example, a count of 2 produces
                // wrappers at offsets 0 and sizeof(Hdd).
                int hddByteIndex = 0;
                 var hddList = new List<Hdd>();
                 for (var i = 0; i < _diagnostics->hddsCount; i++)
                 {
                     hddList.Add(new Hdd((VxDiagnostics.Hdd*) ((byte*) _diagnostics->hdds + hddByteIndex)));
                     hddByteIndex += sizeof(VxDiagnostics.Hdd);
                 }
                return hddList;
            }
        }

        public unsafe List<Load> Loads
        {
            get
            {
                // Walks the loads array; each Load reports its own type, so CPU, GPU and memory
                // entries share this one list.
                int loadByteIndex = 0;
                 var loadList = new List<Load>();
                 for (var i = 0; i < _diagnostics->loadsCount; i++)
                 {
                     loadList.Add(new Load((VxDiagnostics.Load*) ((byte*) _diagnostics->loads + loadByteIndex)));    
                     loadByteIndex += sizeof(VxDiagnostics.Load);
                 }
                return loadList;
            }
        }

        public unsafe List<Network> Networks
        {
            get
            {
                // Walks networksCount entries, advancing by sizeof(Network) each step.
                int networkByteIndex = 0;
                 var networkList = new List<Network>();
                 for (var i = 0; i < _diagnostics->networksCount; i++)
                 {
                     networkList.Add(new Network((VxDiagnostics.Network*) ((byte*) _diagnostics->networks + networkByteIndex)));
                     networkByteIndex += sizeof(VxDiagnostics.Network);
                 }
                return networkList;
            }
        }

        public unsafe List<Power> Powers
        {
            get
            {
                // Walks the powers array the same way; the list order follows the native array
                // order.
                int powerByteIndex = 0;
                 var powerList = new List<Power>();
                 for (var i = 0; i < _diagnostics->powersCount; i++)
                 {
                     powerList.Add(new Power((VxDiagnostics.Power*) ((byte*) _diagnostics->powers + powerByteIndex)));
                     powerByteIndex += sizeof(VxDiagnostics.Power);
                 }
                return powerList;
            }
        }

        public unsafe List<Storage> Storages
        {
            get
            {
                // Walks storagesCount entries of the storages array by byte offset.
                int storageByteIndex = 0;
                 var storageList = new List<Storage>();
                 for (var i = 0; i < _diagnostics->storagesCount; i++)
                 {
                     storageList.Add(new Storage((VxDiagnostics.Storage*) ((byte*) _diagnostics->storages + storageByteIndex)));
                     storageByteIndex += sizeof (VxDiagnostics.Storage);
                 }
                return storageList;
            }
        }

        public unsafe List<Temperature> Temperatures
        {
            get
            {
                // Walks the temperatures array; thermIndex is a byte offset, not an element index.
                int thermIndex = 0;
                 var thermList = new List<Temperature>();
                 for (var i = 0; i < _diagnostics->temperaturesCount; i++)
                 {
                     thermList.Add(new Temperature((VxDiagnostics.Temperature*) ((byte*) _diagnostics->temperatures + thermIndex)));
                     thermIndex += sizeof(VxDiagnostics.Temperature);
                 }
                return thermList;
            }
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches destroy the native structure and then zero the field, so the outcome
            // is the same whichever path runs. Element wrappers from the list properties point
            // into memory reached from this structure.
            if (disposing)
            {
                Diagnostics_C.DestroyDiagnostics(_diagnostics);
                _diagnostics = (VxDiagnostics*) 0;
            }
            else
            {
                Diagnostics_C.DestroyDiagnostics(_diagnostics);
                _diagnostics = (VxDiagnostics*) 0;
            }
        }

        /// <summary>
        /// Public entry point for releasing the native diagnostics. Calls the disposing overload,
        /// then suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
