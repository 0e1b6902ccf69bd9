/*
 * Checks the Size extensions that scale a size to a maximum width, height or box while keeping the
 * aspect ratio, that reject a zero maximum, and that divide a size by an in-sample factor.
 */
using System;
using System.Drawing;
using WelraLia.Core.Extensions;
using Xunit;

namespace SolsaNo.Tests
{
    public class ImageHelperExtensionTests
    {
        /// <summary>
        /// The width is set to the maximum and the height is scaled by the same factor, in either
        /// direction: 800x600 at 400 halves to 400x300, and 200x100 doubles to 400x200.
        /// </summary>
        [Theory]
        [InlineData(800, 600, 400, 400, 300)]
        [InlineData(200, 100, 400, 400, 200)]
        public void WithMaxWidth_KeepsAspectRatio(int width, int height, int maxWidth, int expectedWidth, int expectedHeight)
        {
            Assert.Equal(new Size(expectedWidth, expectedHeight), new Size(width, height).WithMaxWidthMantainAspectRatio(maxWidth));
        }

        [Fact]
        public void WithMaxHeight_KeepsAspectRatio()
        {
            // 300x600 limited to a height of 300 halves to 150x300.
            Assert.Equal(new Size(150, 300), new Size(300, 600).WithMaxHeightMantainAspectRatio(300));
        }

        [Fact]
        public void ZeroMaximum_Throws()
        {
            Assert.Throws<ArgumentException>(() => new Size(800, 600).WithMaxWidthMantainAspectRatio(0));
            Assert.Throws<ArgumentException>(() => new Size(800, 600).WithMaxHeightMantainAspectRatio(0));
        }

        /// <summary>
        /// The side that overshoots more decides: 1000x500 fits 400x400 as 400x200, and 500x1000
        /// fits it as 200x400.
        /// </summary>
        [Theory]
        [InlineData(1000, 500, 400, 200)]
        [InlineData(500, 1000, 200, 400)]
        public void WithMaxSize_FitsBothSides(int width, int height, int expectedWidth, int expectedHeight)
        {
            Assert.Equal(new Size(expectedWidth, expectedHeight), new Size(width, height).WithMaxSizeMantainAspectRatio(new Size(400, 400)));
        }

        /// <summary>
        /// 1001x601 divided by 2 is 500.5x300.5, truncated to 500x300; a factor of 1 leaves the
        /// size unchanged.
        /// </summary>
        [Theory]
        [InlineData(2, 500, 300)]
        [InlineData(1, 1001, 601)]
        public void AdjustForInSampleSize_DividesAndTruncates(int inSampleSize, int expectedWidth, int expectedHeight)
        {
            Assert.Equal(new Size(expectedWidth, expectedHeight), new Size(1001, 601).AdjustForInSampleSize(inSampleSize));
        }
    }
}
