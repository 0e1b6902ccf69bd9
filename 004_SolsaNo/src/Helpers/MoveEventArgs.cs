/*
 * Event data naming which cell holder moved and in which direction; both properties can still be
 * set after construction.
 */
using System;

namespace SolsaNo.Helpers
{
    public class MoveEventArgs<T> : EventArgs where T : class
    {
        public CellHolder<T> Cell { get; set; }
        public MoveDirection Direction { get; set; }

        public MoveEventArgs(CellHolder<T> cell, MoveDirection direction)
        {
            Cell = cell;
            Direction = direction;
        }
    }
}
