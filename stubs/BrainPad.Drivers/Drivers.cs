// Stand-in for the board's driver library, which runs only on the board. It holds only the members
// that BrainBot and BrainGamer call: each module keeps what it was made with, what it reads and what
// was last sent to it, so that every call of both classes runs on a PC.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using BrainPad.Drivers;

namespace BrainPad
{
    /// <summary>
    /// One module of the board. Value is what it reads or was last set to; Data is a copy of the
    /// last array sent to it. While Fails is set, every Out to it throws, as a bus whose add-on does
    /// not answer.
    /// </summary>
    public class IOModule : IDisposable
    {
        public string Kind { get; }
        public double[] Args { get; }
        public double Value { get; set; }
        public double[] Data { get; internal set; }
        public bool Disposed { get; private set; }
        public bool Fails { get; set; }

        internal IOModule(string kind, double[] args)
        {
            Kind = kind;
            Args = args;
        }

        public void Dispose()
        {
            Disposed = true;
        }
    }

    public static class Controller
    {
        public static bool IsPulse
        {
            get { return Board.IsPulse; }
        }

        public static IOModule Digital(double pin)
        {
            return Make("Digital", pin);
        }

        public static IOModule Analog(double pin)
        {
            return Make("Analog", pin);
        }

        public static IOModule Button(double pin, double scanTime)
        {
            return Make("Button", pin, scanTime);
        }

        public static IOModule Sound(double pin, double playTime, double volume)
        {
            return Make("Sound", pin, playTime, volume);
        }

        public static IOModule Neopixel(double pin, double count)
        {
            return Make("Neopixel", pin, count);
        }

        public static IOModule Distance(double triggerPin, double echoPin)
        {
            return Make("Distance", triggerPin, echoPin);
        }

        public static IOModule I2cBus(double address)
        {
            return Make("I2cBus", address);
        }

        public static double In(IOModule module)
        {
            ObjectDisposedException.ThrowIf(module.Disposed, module);
            return module.Value;
        }

        public static void Out(IOModule module, double value)
        {
            Send(module);
            module.Value = value;
        }

        public static void Out(IOModule module, double[] data)
        {
            Send(module);
            module.Data = (double[])data.Clone();
        }

        public static void Wait(double seconds)
        {
            Thread.Sleep(TimeSpan.FromSeconds(seconds));
        }

        static IOModule Make(string kind, params double[] args)
        {
            IOModule module = new IOModule(kind, args);
            Board.Modules.Add(module);
            return module;
        }

        static void Send(IOModule module)
        {
            ObjectDisposedException.ThrowIf(module.Disposed, module);
            if (module.Fails)
            {
                throw new IOException(module.Kind + " " + module.Args[0] + " does not answer");
            }
        }
    }
}

namespace BrainPad.Drivers
{
    /// <summary>
    /// The board itself: its kind and every module made on it, in order.
    /// </summary>
    public static class Board
    {
        public static bool IsPulse { get; set; } = true;

        public static List<IOModule> Modules { get; } = new List<IOModule>();

        /// <summary>
        /// The newest module of that kind on that pin (address for I2cBus) that is not disposed,
        /// or null.
        /// </summary>
        public static IOModule Find(string kind, double pin)
        {
            return Modules.FindLast(m => m.Kind == kind && m.Args[0] == pin && !m.Disposed);
        }
    }
}
