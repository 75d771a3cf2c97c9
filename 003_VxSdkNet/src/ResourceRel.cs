using System;
using VxSdk;

namespace VxSdkNet
{
    public partial class ResourceRel : IDisposable
    {
        internal unsafe IVxResourceRel* _resourceRel;

        public unsafe ResourceRel(IVxResourceRel* vxResourceRel)
        {
            _resourceRel = vxResourceRel;
        }

        /// <summary>
        /// Gets the source data source this resource relation is linked to.
        /// </summary>
        /// <value>The relations resource.</value>
        public DataSource Resource
        {
            // Each read calls _GetResource again. Keep the returned DataSource instead of reading
            // Resource repeatedly.
            get
            {
                return _GetResource();
            }
        }

        /// <summary>
        /// Cleanup runs for both values of disposing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            Cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
