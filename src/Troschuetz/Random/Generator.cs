/*
 * Abstract contract that concrete random number generators implement: integer, double, boolean and
 * byte-buffer draws, plus a reset. Callers hold a Generator and choose ranges through the
 * overloads. Whether a range bound is inclusive is left to each subclass.
 */
using System;

namespace Troschuetz.Random
{
    // A base class for specific Random Number Generators ("RNGs").
    public abstract class Generator
    {
        #region Libraries
        #region Abstract - Methods
        #region Public - CanReset
        /// <summary>
        /// Check this before calling Reset, which also reports its outcome as a bool.
        /// </summary>
        public abstract bool CanReset 
        {
            get;
        }
        #endregion

        #region Public - Reset
        public abstract bool Reset();
        #endregion

        #region Public - Next
        public abstract int Next();
        public abstract int Next(int maxValue);
        public abstract int Next(int minValue, int maxValue);
        #endregion

        #region Public - NextDouble
        public abstract double NextDouble();
        public abstract double NextDouble(double maxValue);
        public abstract double NextDouble(double minValue, double maxValue);
        #endregion

        #region Public - NextBoolean
        public abstract bool NextBoolean();
        #endregion

        #region Public - NextBytes
        public abstract void NextBytes(byte[] buffer);
        #endregion
        #endregion
        #endregion
    }
}
