using BrainPad.Drivers;
using Xunit;

namespace BrainPad.Tests
{
    public class BrainBotTests
    {
        [Fact]
        public void MoveAndStopSendTheMotorBytesOnTheBus()
        {
            BrainBot.Move(50, -100);
            Assert.Equal(new double[] { 2, 127, 0, 0, 255 }, Board.Find("I2cBus", 1).Data);

            BrainBot.Stop();
            Assert.Equal(new double[] { 2, 0, 0, 0, 0 }, Board.Find("I2cBus", 1).Data);
        }
    }
}
