/*
 * Holds values in a fixed-size grid backed by a two-dimensional array indexed [column, row], where
 * the column is below Width and the row below Height. At, Set and ExchangeElements check bounds
 * through AssertPosition, which uses NUnit assertions and rethrows a failed one as
 * ImpossiblePositionException. SetUnchecked catches that exception, so an out-of-range write is
 * silently dropped.
 */
using NUnit.Framework;

namespace Math
{
    public sealed class Matrix<T>
    {
        private readonly int _width;
        private readonly int _height;
        private readonly T[,] _innerMatrix;

        public Matrix(int width, int height, T defaultValue)
        {
            // A width or height of zero or less fails this NUnit assertion and throws
            // AssertionException directly, not ImpossiblePositionException.
            Assert.Greater(width, 0);
            Assert.Greater(height, 0);
            _width = width;
            _height = height;
            _innerMatrix = new T[width, height];
            
            for (var index = 0; index < width; index++)
            {
                for (var j = 0; j < height; j++)
                {
                    _innerMatrix[index, j] = defaultValue;
                }
            }
        }

        public T At(int i, int j)
        {
            AssertPosition(i, j);
            return _innerMatrix[i, j];
        }

        public void Set(int i, int j, T value)
        {
            AssertPosition(i, j);
            _innerMatrix[i, j] = value;
        }

        /// <summary>
        /// In Case of Safeguard not necessary
        /// </summary>
        /// <param name="i"> Width parameter</param>
        /// <param name="j"> Height parameter</param>
        /// <param name="value"> Value we wanna set </param>
        public void SetUnchecked(int i, int j, T value)
        {
            try
            {
                Set(i, j, value);
            }
            catch (ImpossiblePositionException)
            {
                //ignored
            }
        }

        public void ExchangeElements(int i, int j, int i2, int j2)
        {
            var temp = At(i, j);
            // At(i2, j2) is evaluated before Set(i, j) writes anything, so a bad position at
            // either end throws while the matrix is still unchanged.
            Set(i, j, At(i2, j2));
            Set(i2, j2, temp);
        }

        public int Width => _width;

        public int Height => _height;

        public override string ToString()
        {
            string str = string.Empty;
            // Rows form the outer loop, so a matrix 3 wide and 2 high prints 2 lines of 3 values
            // each, with no separator between the values.
            for (int i = 0; i < _height; i++)
            {
                for (int j = 0; j < _width; j++)
                {
                    var position = _innerMatrix[j, i];
                    str += position == null ? "null" : position.ToString();
                }

                str += "\n";
            }

            return str;
        }

        private void AssertPosition(int i, int j)
        {
            try
            {
                // All four checks sit in one try, so both a negative index and one past the end
                // become ImpossiblePositionException, with both coordinates in its message.
                Assert.Less(i, _width);
                Assert.Less(j, _height);
                Assert.GreaterOrEqual(i, 0);
                Assert.GreaterOrEqual(j, 0);
            }
            catch (AssertionException)
            {
                throw new ImpossiblePositionException("Ops, impossible position, dear. " + i + " " + j);
            }
        }
    } // End Class
} // End Namespace
