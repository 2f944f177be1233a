/*
 * Exception that Matrix raises when asked for a cell outside its bounds.
 */
using System;

namespace Math
{
    public class ImpossiblePositionException : Exception
    {
        public ImpossiblePositionException(string msg = "") : base(msg)
        {
        }
    }
}
