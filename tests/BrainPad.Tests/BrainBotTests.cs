/*
 * Checks BrainBot by reading back what the board's modules were sent or set to. Each test starts
 * on a fresh full board, makes a BrainBot call, and compares bus bytes, pixel data or module
 * values with fixed numbers. Sensor tests call the method once before setting a reading, so that
 * the module exists for Find.
 */
using System;
using BrainPad.Drivers;
using Xunit;

namespace BrainPad.Tests
{
    public class BrainBotTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test begins with no modules and
        /// cleared statics.
        /// </summary>
        public BrainBotTests()
        {
            FreshBoard.Set(true);
        }

        /// <summary>
        /// Stays null until something is sent to the I2C module at address 1.
        /// </summary>
        static double[] Bus()
        {
            return Board.Find("I2cBus", 1).Data;
        }

        [Fact]
        public void MoveAndStopSendTheMotorBytesOnTheBus()
        {
            BrainBot.Move(50, -100);
            Assert.Equal(new double[] { 2, 127, 0, 0, 255 }, Bus());

            BrainBot.Move(100, -100);
            Assert.Equal(new double[] { 2, 255, 0, 0, 255 }, Bus());

            BrainBot.Stop();
            Assert.Equal(new double[] { 2, 0, 0, 0, 0 }, Bus());
        }

        [Fact]
        public void InvertedMotorsSwapTheirForwardAndReverseBytes()
        {
            // Inverting the left motor moves its 127 from byte 1 to byte 2.
            BrainBot.InvertLeftMotor();
            BrainBot.Move(50, 50);
            Assert.Equal(new double[] { 2, 0, 127, 127, 0 }, Bus());

            // The left inversion is still set, so now both speeds sit in the reverse bytes.
            BrainBot.InvertRightMotor();
            BrainBot.Move(50, 50);
            Assert.Equal(new double[] { 2, 0, 127, 0, 127 }, Bus());
        }

        [Fact]
        public void HeadlightSendsTheColourBytes()
        {
            BrainBot.Headlight(0xFF8000);
            // The colour 0xFF8000 is split into 255, 128, 0 after a leading 1.
            Assert.Equal(new double[] { 1, 255, 128, 0 }, Bus());
        }

        [Fact]
        public void TaillightSendsRightThenLeft()
        {
            BrainBot.Taillight(0xFF0000, 0x0000FF);
            Assert.Equal(new double[] { 0x0000FF, 0xFF0000 }, Board.Find("Neopixel", 12).Data);
        }

        [Theory]
        [InlineData(1, 1, BrainBot.GROUND_SENSOR_NONE)]
        [InlineData(1, 0, BrainBot.GROUND_SENSOR_LEFT)]
        [InlineData(0, 1, BrainBot.GROUND_SENSOR_RIGHT)]
        [InlineData(0, 0, BrainBot.GROUND_SENSOR_BOTH)]
        public void GroundSensorNamesTheHighSide(double left, double right, uint expected)
        {
            // This first call makes the two Digital modules that the next lines set.
            BrainBot.GroundSensor();
            Board.Find("Digital", 14).Value = left;
            Board.Find("Digital", 13).Value = right;
            Assert.Equal(expected, BrainBot.GroundSensor());
        }

        [Fact]
        public void DistanceSensorReadsTheDistanceModule()
        {
            BrainBot.DistanceSensor();
            Board.Find("Distance", 16).Value = 23.5;
            Assert.Equal(23.5, BrainBot.DistanceSensor());
        }

        [Fact]
        public void SoundCallsSetTheBuzzer()
        {
            BrainBot.SoundOn(440);
            Assert.Equal(440, Board.Find("Sound", 0).Value);

            BrainBot.SoundOff();
            Assert.Equal(0, Board.Find("Sound", 0).Value);

            // Beep after SoundOn still ends at 0.
            BrainBot.SoundOn(440);
            BrainBot.Beep();
            Assert.Equal(0, Board.Find("Sound", 0).Value);
        }

        [Theory]
        [InlineData(101, 0)]
        [InlineData(-101, 0)]
        [InlineData(0, 101)]
        [InlineData(0, -101)]
        public void MoveOutOfRangeThrowsAndSendsNothing(double left, double right)
        {
            Assert.Throws<ArgumentException>(() => BrainBot.Move(left, right));
            // Bus() dereferences Find's result, so this also requires the I2C module to exist with
            // no data sent to it.
            Assert.Null(Bus());
        }

        [Fact]
        public void BusThatDoesNotAnswerThrowsTheResetMessage()
        {
            // Stop makes the bus module. Fails then makes each Out throw IOException.
            BrainBot.Stop();
            Board.Find("I2cBus", 1).Fails = true;

            // Assert.Throws needs exactly Exception, so the IOException must come out as a plain
            // Exception with this message.
            Assert.StartsWith("Could not communicate", Assert.Throws<Exception>(() => BrainBot.Move(10, 10)).Message);
            Assert.StartsWith("Could not communicate", Assert.Throws<Exception>(() => BrainBot.Headlight(0)).Message);
        }

        [Fact]
        public void SmallBoardHasNoBuzzer()
        {
            FreshBoard.Set(false);
            // On the small board these calls must not throw, and no Sound module is made.
            BrainBot.SoundOn(440);
            BrainBot.Beep();
            BrainBot.SoundOff();
            Assert.Null(Board.Find("Sound", 0));
        }
    }
}
