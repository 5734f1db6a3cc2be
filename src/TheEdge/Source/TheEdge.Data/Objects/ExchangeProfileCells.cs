using System;

namespace TheEdge.Data.Objects {
    public partial class ExchangeProfileCells : Inheritance.Interfaces.IObservable {
    }
}
