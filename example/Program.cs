/*
 * Runs each BrainBot and BrainGamer call once on the full board and prints the result next to the
 * call. For outputs it prints what the newest module of that kind got, found through Board.Find.
 * For inputs it first sets that module's Value. The calls share static state in both classes, so
 * their order matters: the motor inversion and the button re-scan stay in force for every later
 * call.
 */
using System;
using BrainPad;
using BrainPad.Drivers;

namespace Example
{
    /// <summary>
    /// Calls every job of BrainBot and BrainGamer once on the stand-in's full board, and prints what
    /// each call returned, or what the board got.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // IsPulse picks the full board. The tests show that with false there is no Sound
            // module, so the buzzer lines below would get null from Find.
            Board.IsPulse = true;

            BrainBot.Move(50, -100);
            // The tests expect 2, 127, 0, 0, 255 here: 50 of 100 gives 127 out of 255 in the left
            // forward byte, and -100 gives 255 in the right reverse byte.
            Console.WriteLine("BrainBot.Move(50, -100): I2C " + Sent("I2cBus", 1));
            BrainBot.Stop();
            Console.WriteLine("BrainBot.Stop(): I2C " + Sent("I2cBus", 1));
            BrainBot.Headlight(0xFF8000);
            Console.WriteLine("BrainBot.Headlight(0xFF8000): I2C " + Sent("I2cBus", 1));
            BrainBot.Taillight(0xFF0000, 0x0000FF);
            // Data holds doubles, so each colour is cast to int before formatting as six hex
            // digits. Right comes first: 0000FF, FF0000.
            Console.WriteLine("BrainBot.Taillight(0xFF0000, 0x0000FF): pixels right, left " + string.Join(", ", Array.ConvertAll(Board.Find("Neopixel", 12).Data, c => ((int)c).ToString("X6"))));

            // Find returns null for a pin with no live module, so these lines need BrainBot's
            // sensor modules to exist already. The tests make sure of this by calling the sensor
            // once first.
            Board.Find("Digital", 14).Value = 1;
            Board.Find("Digital", 13).Value = 0;
            // Left 1 and right 0 match GROUND_SENSOR_LEFT in the tests' table.
            Console.WriteLine("BrainBot.GroundSensor(), left high, right low: " + BrainBot.GroundSensor() + " (GROUND_SENSOR_LEFT is " + BrainBot.GROUND_SENSOR_LEFT + ")");
            Board.Find("Distance", 16).Value = 23.5;
            Console.WriteLine("BrainBot.DistanceSensor(): " + BrainBot.DistanceSensor());

            BrainBot.Beep();
            // The tests expect Beep to leave the buzzer at 0.
            Console.WriteLine("BrainBot.Beep(): buzzer " + Board.Find("Sound", 0).Value);
            BrainBot.SoundOn(440);
            Console.WriteLine("BrainBot.SoundOn(440): buzzer " + Board.Find("Sound", 0).Value);
            BrainBot.SoundOff();
            Console.WriteLine("BrainBot.SoundOff(): buzzer " + Board.Find("Sound", 0).Value);

            try
            {
                // 150 is outside -100..100, so Move throws ArgumentException and, per the tests,
                // sends nothing on the bus.
                BrainBot.Move(150, 0);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("BrainBot.Move(150, 0): " + e.Message);
            }

            // The inversion is static and lasts for the rest of Main. Move(50, 50) now gives 2, 0,
            // 127, 127, 0.
            BrainBot.InvertLeftMotor();
            BrainBot.Move(50, 50);
            Console.WriteLine("BrainBot.InvertLeftMotor(), Move(50, 50): I2C " + Sent("I2cBus", 1));

            Console.WriteLine("BrainGamer buttons up, down, left, right: " + Buttons());
            // Pin 15 is down, 14 up, 13 left and 16 right.
            Board.Find("Button", 15).Value = 1;
            Console.WriteLine("BrainGamer buttons, down pressed: " + Buttons());
            // The re-scan disposes the buttons and makes new ones with Value 0, so down no longer
            // reads pressed. Pin 14 is therefore set on the new module.
            BrainGamer.ButtonScanTime(0.5);
            Board.Find("Button", 14).Value = 1;
            Console.WriteLine("BrainGamer.ButtonScanTime(0.5), up pressed: " + Buttons() + ", scan time " + Board.Find("Button", 14).Args[1]);

            // Pin 4 feeds RockerX and pin 3 feeds RockerY.
            Board.Find("Analog", 4).Value = 0.25;
            Board.Find("Analog", 3).Value = -0.5;
            Console.WriteLine("BrainGamer.RockerX(), RockerY(): " + BrainGamer.RockerX() + ", " + BrainGamer.RockerY());

            // The motor is active low: on writes 0 and off writes 1.
            BrainGamer.VibrateOn();
            Console.WriteLine("BrainGamer.VibrateOn(): motor " + Board.Find("Digital", 8).Value);
            BrainGamer.VibrateOff();
            Console.WriteLine("BrainGamer.VibrateOff(): motor " + Board.Find("Digital", 8).Value);
            BrainGamer.SoundOn(880);
            Console.WriteLine("BrainGamer.SoundOn(880): buzzer " + Board.Find("Sound", 0).Value);
            BrainGamer.SoundOff();
            Console.WriteLine("BrainGamer.SoundOff(): buzzer " + Board.Find("Sound", 0).Value);
        }

        /// <summary>
        /// pin is the address for I2cBus. The module must exist and have been sent data, or Join
        /// gets null.
        /// </summary>
        static string Sent(string kind, double pin)
        {
            return string.Join(", ", Board.Find(kind, pin).Data);
        }

        static string Buttons()
        {
            // Printed in the order up, down, left, right.
            return BrainGamer.ButtonUp() + ", " + BrainGamer.ButtonDown() + ", " + BrainGamer.ButtonLeft() + ", " + BrainGamer.ButtonRight();
        }
    }
}
