/*
 * Wraps a native IVxDataInterface pointer so managed code can read its state, and declares managed
 * enums for overlay, render, stream format and stream protocol values. The constructor stores the
 * pointer and IsTranscoded reads through it on each access, so the pointer must stay valid for as
 * long as the wrapper is used.
 */
using VxSdk;

namespace VxSdkNet
{
    public partial class DataInterface
    {
        /// <summary>
        /// Raw native pointer; it is dereferenced on every IsTranscoded read and nothing here
        /// checks it for null.
        /// </summary>
        internal unsafe VxSdk.IVxDataInterface* _dataInterface;

        /// <summary>
        /// Stores the pointer as given, with no null check or copy.
        /// </summary>
        public unsafe DataInterface(IVxDataInterface* vxDataInterface)
        {
            _dataInterface = vxDataInterface;
        }

        public unsafe bool IsTranscoded
        {
            get
            {
                // Calls the native getter through the pointer each time; only a return of 1 gives
                // true, so 0 or any other value reads as false.
                return (*_dataInterface)._getIsTranscoded_() == 1;
            }
        }

        /// <summary>
        /// Members take implicit values from 0 in declaration order, so Unknown is 0 and Motion is
        /// 1.
        /// </summary>
        public enum OverlayTypes
        {
            Unknown, // VxSdk.VxOverlayTypes.Value                                                       
            Motion, // VxSdk.VxOverlayTypes.Value                                                       
        }

        /// <summary>
        /// Implicit numbering from 0: Unknown is 0, Evo 1, Standard 5, Fisheye 6; reordering would
        /// change these numbers.
        /// </summary>
        public enum RenderTypes
        {
            Unknown, // VxSdk.VxRenderTypes.Value                                                          
            Evo, // VxSdk.VxRenderTypes.Value                                                          
            Optera180, // VxSdk.VxRenderTypes.Value                                                          
            Optera270, // VxSdk.VxRenderTypes.Value                                                          
            Optera360, // VxSdk.VxRenderTypes.Value                                                          
            Standard, // VxSdk.VxRenderTypes.Value                                                          
            Fisheye, // VxSdk.VxRenderTypes.Value                                                          
        }

        /// <summary>
        /// Numbered from 0 in order, so Unknown is 0, H264 1 and G711 5.
        /// </summary>
        public enum StreamFormats
        {
            Unknown, // VxSdk.VxStreamFormats.Value                                                         
            H264, // VxSdk.VxStreamFormats.Value                                                         
            H265, // VxSdk.VxStreamFormats.Value                                                         
            Mpeg4, // VxSdk.VxStreamFormats.Value                                                         
            Jpeg, // VxSdk.VxStreamFormats.Value                                                         
            G711, // VxSdk.VxStreamFormats.Value                                                         
        }

        /// <summary>
        /// Unknown is 0, MjpegPull 1 and RtspRtp 2.
        /// </summary>
        public enum StreamProtocols
        {
            Unknown, // VxSdk.VxStreamProtocols.Value                                                       
            MjpegPull, // VxSdk.VxStreamProtocols.Value                                                       
            RtspRtp, // VxSdk.VxStreamProtocols.Value                                                       
        }
    }
}
