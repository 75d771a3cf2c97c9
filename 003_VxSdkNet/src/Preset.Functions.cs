/*
 * Adds to `Preset` its name read and the release of its native object.
 */
namespace VxSdkNet
{
    public partial class Preset
    {
        public unsafe string Name
        {
            get { return Strings.FromUnsignedFixedBuffer(_preset->name); }
        }

        private unsafe void Cleanup()
        {
            if (_preset != null)
                _preset->Delete();
            // Nulling the pointer makes a repeated `Cleanup` a no-op.
            _preset = null;
        }
    }
}
