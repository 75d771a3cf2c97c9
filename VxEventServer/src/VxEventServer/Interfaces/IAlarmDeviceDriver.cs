/*
 * Contract that each alarm device driver implements: a configuration call, descriptive properties,
 * per-channel and whole-device reads and writes of integer states, and Shutdown to release any
 * held connection.
 */
using System;
using System.Collections.Generic;
using VxEvents;

namespace VxEventServer.Interfaces
{
    public interface IAlarmDeviceDriver
    {
        bool Polled { get; }

        string Type { get; }

        string IpAddress { get; }
        
        int NumberOfOutputs { get; }
        int NumberOfInputs { get; }

        List<string> GetSupportedDevices();

        void SetConfiguration(AlarmDevice alarmDevice);

        bool SetOutputState(int output, int state);

        bool GetOutputState(int output, out int state);

        List<int> GetOutputStates();

        bool GetInputState(int input, out int state);

        List<int> GetInputStates();

        void Shutdown();
    }
}
