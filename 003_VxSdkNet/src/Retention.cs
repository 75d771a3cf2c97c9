/*
 * Pairs a resource reference with the time of its oldest recording. Resource stays null and
 * OldestRecording stays default(DateTime) until set.
 */
using System;

namespace VxSdkNet
{
    public class Retention
    {
        #region Fields

        private DateTime oldestRecording;
        private ResourceRef resource;

        #endregion

        #region Constructors

        public Retention() { }

        #endregion

        #region Properties

        public DateTime OldestRecording { get => oldestRecording; set => oldestRecording = value; }

        public ResourceRef Resource { get => resource; set => resource = value; }

        #endregion
    }
}
