/*
 * Drives a small robot through static calls. Every public action except the two motor-inversion
 * switches first runs a one-time setup that opens an I2C bus, the neopixel, distance and two
 * digital line-sensor modules, plus a sound module only when Controller.IsPulse holds. Motor
 * speeds and headlight colour are packed into numeric arrays and written over the I2C bus, where
 * the first element selects the command. Taillights, sensors and sound use their own modules.
 * Inversion flags, whenever set, flip the sign of later Move speeds.
 */
using System;

namespace BrainPad
{
    public static class BrainBot
    {
        static IOModule i2cBus;

        /// <summary>
        /// Reused buffer holding the command code, then the forward and reverse magnitudes for the
        /// left motor, then the same pair for the right motor.
        /// </summary>
        static double[] motorCommand = new double[5];
        static double[] headlightCommand = new double[4];

        static IOModule sound;
        static IOModule distance;
        static IOModule neopixel;
        static IOModule leftLineSensor;
        static IOModule rightLineSensor;

        public const uint GROUND_SENSOR_NONE = 0;
        public const uint GROUND_SENSOR_RIGHT = 1;
        public const uint GROUND_SENSOR_LEFT = 2;
        public const uint GROUND_SENSOR_BOTH = 3;

        /// <summary>
        /// Set before any module is created, so later calls skip setup at once.
        /// </summary>
        static bool isInitialized = false;
        static bool invertLeftMotor = false;
        static bool invertRightMotor = false;

        static void InitializeInternal()
        {
            if (!isInitialized)
            {
                isInitialized = true;
                i2cBus = Controller.I2cBus(1);

                // Without this branch sound stays null, and Beep, SoundOn and SoundOff then do
                // nothing.
                if (Controller.IsPulse)
                {
                    sound = Controller.Sound(0, 0, 50);
                }

                neopixel = Controller.Neopixel(12, 2);

                distance = Controller.Distance(16, 15);

                leftLineSensor = Controller.Digital(14);
                rightLineSensor = Controller.Digital(13);
            }
        }

        public static void Beep()
        {
            InitializeInternal();

            if (sound != null)
            {
                Controller.Out(sound, 1000);
                Controller.Wait(0.2);
                Controller.Out(sound, 0);
            }
        }

        public static void SoundOn(double frequency = 1000)
        {
            InitializeInternal();
            if (sound != null)
            {
                Controller.Out(sound, frequency);
            }
        }

        public static void SoundOff()
        {
            InitializeInternal();
            if (sound != null)
            {
                Controller.Out(sound, 0);
            }
        }

        public static void Move(double leftSpeed, double rightSpeed)
        {
            InitializeInternal();
            // Inversion happens before the range check, so the limit applies only to the
            // magnitude.
            if (invertLeftMotor)
            {
                leftSpeed *= -1;
            }

            if (invertRightMotor)
            {
                rightSpeed *= -1;
            }

            if ((leftSpeed < -100) || (leftSpeed > 100) ||
                (rightSpeed < -100) || (rightSpeed > 100))
            {
                throw new ArgumentException("Speed must be in range [-100:100]");
            }

            motorCommand[0] = 0x2;

            // Maps [-100,100] linearly onto [-255,255]: 50 gives -255 + 150*510/200 = 127.5, which
            // is truncated to 127.
            int l = Scale(leftSpeed, -100, 100, -255, 255);
            int r = Scale(rightSpeed, -100, 100, -255, 255);

            // A positive value drives the first channel of the pair and zeroes the second. Zero or
            // a negative value goes to the second channel as a magnitude, so a speed of 0 writes
            // zeros to both.
            if (l > 0)
            {
                motorCommand[1] = l;
                motorCommand[2] = 0x0;
            }
            else
            {
                l *= -1;

                motorCommand[1] = 0x0;
                motorCommand[2] = l;
            }

            if (r > 0)
            {
                motorCommand[3] = r;
                motorCommand[4] = 0x0;
            }
            else
            {
                r *= -1;

                motorCommand[3] = 0x0;
                motorCommand[4] = r;
            }
            try
            {
                Controller.Out(i2cBus, motorCommand);
            }
            catch
            {
                throw new Exception("Could not communicate to yahboom controller. Reset (switching power button to OFF and back to ON again");
            }
        }

        public static void Stop()
        {
            // Sends zero to both motors, so it shares Move's setup, buffer and error handling.
            Move(0, 0);
        }

        public static void Headlight(double color)
        {
            InitializeInternal();
            // The low 24 bits are split into three bytes, highest first: 0xFF8000 sends 1, 255,
            // 128, 0.
            uint rgb = (uint)color;

            headlightCommand[0] = 0x1;
            headlightCommand[1] = (byte) (rgb >> 16);
            headlightCommand[2] = (byte) (rgb >> 8);
            headlightCommand[3] = (byte) (rgb);

            try
            {
                Controller.Out(i2cBus, headlightCommand);
            }
            catch
            {
                throw new Exception("Could not communicate to yahboom controller. Reset (switching power button to OFF and back to ON again");
            }
        }

        public static void Taillight(double leftColor, double rightColor)
        {
            InitializeInternal();
            // The neopixel array receives the right colour first, then the left.
            double[] data = { rightColor, leftColor };
            Controller.Out(neopixel, data);
        }

        public static double GroundSensor()
        {
            InitializeInternal();
            // A high reading on both inputs maps to NONE and neither high maps to BOTH. Otherwise
            // the side that reads high is reported.
            if ((Controller.In(leftLineSensor) > 0) && (Controller.In(rightLineSensor) > 0))
            {
                return GROUND_SENSOR_NONE;
            }

            if (Controller.In(leftLineSensor) > 0)
            {
                return GROUND_SENSOR_LEFT;
            }

            if (Controller.In(rightLineSensor) > 0)
            {
                return GROUND_SENSOR_RIGHT;
            }
            
            return GROUND_SENSOR_BOTH;
        }

        public static double DistanceSensor()
        {
            InitializeInternal();
            return Controller.In(distance);
        }

        /// <summary>
        /// Takes effect on the next Move and stays set, since nothing here clears it.
        /// </summary>
        public static void InvertLeftMotor()
        {
            invertLeftMotor = true;
        }

        public static void InvertRightMotor()
        {
            invertRightMotor = true;
        }

        internal static int Scale(double value, int originalMin, int originalMax, int scaleMin, int scaleMax)
        {
            // The integer cast truncates toward zero. The clamps bound inputs outside the original
            // range: 150 maps to 382.5, which becomes 382 and is then cut to 255.
            int result = (int)(scaleMin + ((value - originalMin) * (scaleMax - scaleMin) / (originalMax - originalMin)));

            result = result > scaleMax ? scaleMax : result;
            result = result < scaleMin ? scaleMin : result;

            return result;
        }
    }
}
