/*
 * Adds a generic helper to the partial ExchangeProfileCells class that writes any value to the
 * debug output.
 */
using System;

namespace TheEdge.Data.Objects {
    public partial class ExchangeProfileCells : Inheritance.Interfaces.IObservable {
        internal static void PrintValue<T>(T value, int key1, char key2) {
            System.Diagnostics.Debug.WriteLine(value);
        }

        internal sealed class ProfileCellCache {
        }
    }
}
