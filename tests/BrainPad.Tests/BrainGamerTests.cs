/*
 * Checks BrainGamer's buttons, joystick, vibration motor and buzzer by setting or reading the
 * modules the board recorded. Each test starts on a fresh full board. The last test covers the
 * small board, where the right button is a Digital module and the joystick, motor and buzzer are
 * absent.
 */
using System.Linq;
using BrainPad.Drivers;
using Xunit;

namespace BrainPad.Tests
{
    public class BrainGamerTests
    {
        public BrainGamerTests()
        {
            FreshBoard.Set(true);
        }

        /// <summary>
        /// Same order as the pins in the theory data: up, down, left, right.
        /// </summary>
        static bool[] Buttons()
        {
            return new[] { BrainGamer.ButtonUp(), BrainGamer.ButtonDown(), BrainGamer.ButtonLeft(), BrainGamer.ButtonRight() };
        }

        [Theory]
        [InlineData(14, 0)]
        [InlineData(15, 1)]
        [InlineData(13, 2)]
        [InlineData(16, 3)]
        public void OnlyThePressedButtonReadsTrue(int pin, int pressed)
        {
            // All four read false before any press. This first read also makes the modules.
            Assert.Equal(new bool[4], Buttons());
            Board.Find("Button", pin).Value = 1;
            Assert.Equal(Enumerable.Range(0, 4).Select(i => i == pressed), Buttons());
        }

        [Fact]
        public void ButtonScanTimeRemakesTheButtons()
        {
            int[] pins = { 14, 15, 13, 16 };
            // One button call makes all four modules, since each Find below expects one.
            BrainGamer.ButtonUp();
            IOModule[] old = pins.Select(pin => Board.Find("Button", pin)).ToArray();

            // Find skips disposed modules, so after this it returns the new buttons made with scan
            // time 0.5.
            BrainGamer.ButtonScanTime(0.5);

            Assert.All(old, module => Assert.True(module.Disposed));
            Assert.All(pins, pin => Assert.Equal(0.5, Board.Find("Button", pin).Args[1]));
            Board.Find("Button", 16).Value = 1;
            Assert.Equal(new[] { false, false, false, true }, Buttons());
        }

        [Fact]
        public void RockersReadTheAnalogPins()
        {
            BrainGamer.RockerX();
            Board.Find("Analog", 4).Value = 0.25;
            Board.Find("Analog", 3).Value = 0.75;
            Assert.Equal(0.25, BrainGamer.RockerX());
            Assert.Equal(0.75, BrainGamer.RockerY());
        }

        [Fact]
        public void VibrationMotorIsActiveLow()
        {
            // Off writes 1 and on writes 0.
            BrainGamer.VibrateOff();
            Assert.Equal(1, Board.Find("Digital", 8).Value);

            BrainGamer.VibrateOn();
            Assert.Equal(0, Board.Find("Digital", 8).Value);
        }

        [Fact]
        public void SoundCallsSetTheBuzzer()
        {
            BrainGamer.SoundOn(880);
            Assert.Equal(880, Board.Find("Sound", 0).Value);

            BrainGamer.SoundOff();
            Assert.Equal(0, Board.Find("Sound", 0).Value);
        }

        [Fact]
        public void SmallBoardHasADigitalRightButtonAndNoJoystickMotorOrBuzzer()
        {
            FreshBoard.Set(false);
            // With no Analog module, both axes read 0.
            Assert.Equal(0.0, BrainGamer.RockerX());
            Assert.Equal(0.0, BrainGamer.RockerY());
            BrainGamer.VibrateOn();
            BrainGamer.SoundOn(880);
            // Only three buttons and one Digital module exist. The motor and buzzer calls made
            // nothing.
            Assert.Equal(new[] { "Button", "Button", "Button", "Digital" }, Board.Modules.Select(module => module.Kind));

            // The right button reads pressed at 0, also once ButtonScanTime has re-made it.
            Assert.True(BrainGamer.ButtonRight());
            // After the re-scan, the right button is still a Digital module and reads inverted: 1
            // gives false, 0 gives true.
            BrainGamer.ButtonScanTime(0.5);
            Board.Find("Digital", 16).Value = 1;
            Assert.False(BrainGamer.ButtonRight());
            Board.Find("Digital", 16).Value = 0;
            Assert.True(BrainGamer.ButtonRight());
        }
    }
}
