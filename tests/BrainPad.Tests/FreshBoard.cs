using System.Reflection;
using BrainPad.Drivers;
using Xunit;

// Both classes keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrainPad.Tests
{
    /// <summary>
    /// Empties the board and clears the classes' private static flags and modules, so the next call
    /// initialises them anew, as at the start of a program, on a board of the given kind.
    /// </summary>
    static class FreshBoard
    {
        public static void Set(bool isPulse)
        {
            Board.IsPulse = isPulse;
            Board.Modules.Clear();
            foreach (System.Type type in new[] { typeof(BrainBot), typeof(BrainGamer) })
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
                {
                    if (field.FieldType == typeof(bool) || field.FieldType == typeof(IOModule))
                    {
                        field.SetValue(null, null);
                    }
                }
            }
        }
    }
}
