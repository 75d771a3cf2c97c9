// Tests of the Modbus alarm device drivers (maxibus through EasyModbus, moxa/adam/iologik through
// Advantech.Adam) against the in-process Modbus device stand-in. Each device has its own loopback
// address on port 502: 127.0.0.2 maxibus, 127.0.0.3 moxa; nothing listens on 127.0.0.9.
using ModbusDevice;
using VxEvents;
using VxEventServer.AlarmDrivers;
using VxEventServer.Interfaces;
using Xunit;

namespace Tests
{
    public class AlarmDriverTests
    {
        /// <summary>
        /// Static readonly fields start each device once, when the class is first used; the driver
        /// under test must be given the matching address in DeviceIP.
        /// </summary>
        private static readonly ModbusServer MaxibusDevice = Started("127.0.0.2");
        private static readonly ModbusServer MoxaDevice = Started("127.0.0.3");

        private static ModbusServer Started(string address)
        {
            var device = new ModbusServer(address);
            device.Start();
            return device;
        }

        /// <summary>
        /// Null register and mask stand for blank alarm settings, which the driver replaces with
        /// its defaults.
        /// </summary>
        private static Alarm Alarm(string register = null, string mask = null) =>
            new Alarm { Name = "input", RegisterAddress = register, BitMask = mask };

        /// <summary>
        /// SetConfiguration runs before the driver is returned, so every test gets a driver already
        /// bound to its device.
        /// </summary>
        private static T Configured<T>(T driver, AlarmDevice device) where T : IAlarmDeviceDriver
        {
            driver.SetConfiguration(device);
            return driver;
        }

        [Fact]
        public void Configuration_ReadsHexAndDecimal_AndDefaultsBlankValues()
        {
            // Strings with 0x are read as hex and others as decimal: "0x10" gives 16, "0x20" gives
            // 32, "0x100" gives 256, while "4", "17" and "49" stay as written.
            var driver = Configured(new MaxibusDriver(), new AlarmDevice
            {
                DeviceIP = "127.0.0.2", NumberInputs = "0x10", NumberOutputs = "4", StartInputs = "0x20",
                StartOutputs = "17", StartHolding = "0x100", UnitId = "49",
                alarms = new[] { Alarm("0x9100", "0x04"), Alarm("300", "12"), Alarm("", "") },
            });
            Assert.Equal(new[] { 16, 4, 0x20, 17, 0x100, 49 }, new[] {
                driver.NumberOfInputs, driver.NumberOfOutputs, driver.StartInputs, driver.StartOutputs, driver.StartHolding, (int)driver.UnitId });
            // A blank register address gives -1, meaning the input falls back to the register
            // computed from StartHolding.
            Assert.Equal(new[] { 0x9100, 300, -1 }, driver.RegisterAddresses);
            // A blank bit mask gives 0x80.
            Assert.Equal(new byte[] { 0x04, 12, 0x80 }, driver.BitMasks);

            // With every number left out, the defaults are 8 inputs, 8 outputs, input and output
            // starts 0, StartHolding 0x9066 and unit id 0x30, which is 48.
            var blank = Configured(new MaxibusDriver(), new AlarmDevice { DeviceIP = "127.0.0.2", alarms = new[] { Alarm() } });
            Assert.Equal(new[] { 8, 8, 0, 0, 0x9066, 0x30 }, new[] {
                blank.NumberOfInputs, blank.NumberOfOutputs, blank.StartInputs, blank.StartOutputs, blank.StartHolding, (int)blank.UnitId });
            Assert.Equal(new[] { -1 }, blank.RegisterAddresses);
            Assert.Equal(new byte[] { 0x80 }, blank.BitMasks);
        }

        [Fact]
        public void Maxibus_InputStates_FromHoldingRegisters_WithBitMasksAndRegisterAddresses()
        {
            // input N is the register StartHolding + 6 * N, unless its alarm names its own register
            var driver = Configured(new MaxibusDriver(), new AlarmDevice
            {
                DeviceIP = "127.0.0.2", NumberInputs = "3", StartHolding = "0x1000",
                alarms = new[] { Alarm(), Alarm(mask: "0x05"), Alarm("0x2000", "0x01") },
            });
            var registers = MaxibusDevice.HoldingRegisters;
            registers[0x1000] = 0x80;  // default mask 0x80
            registers[0x1006] = 0x04;  // only one of the mask's two bits
            registers[0x100C] = 0xFF;  // not read: the alarm's own register 0x2000 is
            registers[0x2000] = 0x00;
            // An input reads 1 only when all bits of its mask are set: input 0 has 0x80 with mask
            // 0x80, giving 1; input 1 has 0x04 against mask 0x05, giving 0; input 2 reads 0x2000,
            // which holds 0.
            Assert.Equal(new[] { 1, 0, 0 }, driver.GetInputStates());

            registers[0x1000] = 0x7F;
            registers[0x1006] = 0x0D;
            registers[0x2000] = 0x01;
            // 0x7F lacks bit 0x80, giving 0. 0x0D & 0x05 is 0x05, so every bit of the mask is set,
            // giving 1. The register at 0x2000 now holds 0x01, giving 1.
            Assert.Equal(new[] { 0, 1, 1 }, driver.GetInputStates());
        }

        [Fact]
        public void Maxibus_Outputs_AndSettingARelay()
        {
            var driver = Configured(new MaxibusDriver(), new AlarmDevice { DeviceIP = "127.0.0.2", NumberOutputs = "4", StartOutputs = "0x20" });
            // Output N is coil StartOutputs + N, so coil 0x21 is output 1.
            MaxibusDevice.Coils[0x21] = true;
            Assert.Equal(new[] { 0, 1, 0, 0 }, driver.GetOutputStates());

            Assert.True(driver.SetOutputState(2, 1));
            Assert.True(driver.SetOutputState(1, 0));
            // With NumberOutputs 4 the valid outputs are 0 to 3, so coil 0x24 stays false.
            Assert.False(driver.SetOutputState(4, 1));   // past the last output
            Assert.Equal(new[] { false, false, true, false, false }, new[] {
                MaxibusDevice.Coils[0x20], MaxibusDevice.Coils[0x21], MaxibusDevice.Coils[0x22], MaxibusDevice.Coils[0x23], MaxibusDevice.Coils[0x24] });
        }

        [Fact]
        public void Moxa_InputsOutputs_AndSettingARelay()
        {
            // Adam.NET addresses are 1-based: inputs 00001.. are offsets 0.., relays 00017.. offsets 16..
            var driver = Configured(new MoxaDriver(), new AlarmDevice { DeviceIP = "127.0.0.3", NumberInputs = "4", NumberOutputs = "3" });
            MoxaDevice.DiscreteInputs[0] = true;
            MoxaDevice.DiscreteInputs[2] = true;
            MoxaDevice.Coils[17] = true;
            Assert.Equal(new[] { 1, 0, 1, 0 }, driver.GetInputStates());
            Assert.Equal(new[] { 0, 1, 0 }, driver.GetOutputStates());

            // Output 2 is coil 18. Output 3 would be coil 19, but only outputs 0 to 2 exist, so it
            // is refused and left unset.
            Assert.True(driver.SetOutputState(2, 1));
            Assert.True(MoxaDevice.Coils[18]);
            Assert.False(driver.SetOutputState(3, 1));   // past the last output
            Assert.False(MoxaDevice.Coils[19]);
            Assert.Equal(new[] { 0, 1, 1 }, driver.GetOutputStates());
        }

        [Theory]
        [InlineData("maxibus")]
        [InlineData("moxa")]
        public void UnreachableDevice_GivesNullStates_AndNoRelay(string type)
        {
            var device = new AlarmDevice { DeviceIP = "127.0.0.9", alarms = new[] { Alarm() } };
            IAlarmDeviceDriver driver = type == "maxibus" ? Configured(new MaxibusDriver(), device) : Configured(new MoxaDriver(), device);
            Assert.Null(driver.GetInputStates());
            Assert.Null(driver.GetOutputStates());
            Assert.False(driver.SetOutputState(0, 1));
        }
    }
}
