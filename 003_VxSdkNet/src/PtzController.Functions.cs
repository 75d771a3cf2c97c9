using System.Collections.Generic;
using System.Linq;

namespace VxSdkNet
{
    /// <summary>
    /// The calls of PtzController that go to the native PTZ controller.
    /// </summary>
    public partial class PtzController
    {
        /// <summary>
        /// The stand-in's controller takes no filters: every pattern is listed.
        /// </summary>
        public unsafe List<Pattern> GetPatterns(Dictionary<Filters.Value, string> filters)
        {
            return _ptzController->GetPatterns().Select(p => new Pattern((VxSdk.IVxPattern*)p)).ToList();
        }

        public unsafe List<Preset> GetPresets(Dictionary<Filters.Value, string> filters)
        {
            return _ptzController->GetPresets().Select(p => new Preset((VxSdk.IVxPreset*)p)).ToList();
        }

        public unsafe Results.Value TriggerPreset(Preset preset)
        {
            return (Results.Value)_ptzController->Trigger(Strings.FromUnsignedFixedBuffer(preset._preset->id));
        }

        public unsafe Results.Value TriggerPattern(Pattern pattern)
        {
            return (Results.Value)_ptzController->Trigger(Strings.FromUnsignedFixedBuffer(pattern._pattern->id));
        }

        private unsafe void Cleanup()
        {
            if (_ptzController != null)
                _ptzController->Delete();
            _ptzController = null;
        }
    }
}
