/*
 * Maps a series of prices to points in a drawing area: X comes from an item's index and Y from its
 * price, both placed within the margins.
 */
namespace aldator
{
    using System;
    using System.Drawing;

    internal class PointUtils
    {
        private int lineLengthOfX = 0;
        private int lineLengthOfY = 0;

        private Size areaSize = default(Size);

        private int areaWidth;
        private int areaHeight;

        private int quantityOfX;
        private int quantityOfY;

        private double maxPrice;
        private double minPrice;

        private double opnPrice;

        // margin
        private int marginLeft = 10;
        private int marginRight = 10;
        private int marginTop = 10;
        private int marginBottom = 10;

        public PointUtils()
        {
        }

        /// <summary>
        /// Margins stay at 10 each when the parameterless constructor is used.
        /// </summary>
        public PointUtils(int marginL, int marginR, int marginT, int marginB)
        {
            this.marginLeft = marginL;
            this.marginRight = marginR;
            this.marginTop = marginT;
            this.marginBottom = marginB;
        }

        /// <summary>
        /// the point of price .
        /// </summary>
        public Point GetPricePoint(int index, double price)
        {
            Point point = new Point();
            point.X = this.getPriceX(index);
            point.Y = this.getPriceY(price);
            return point;
        }

        // the x of price
        private int getPriceX(int index)
        {
            // Index 0 sits at the right edge of the width left after both margins, and each step
            // moves lineLengthOfX left; width 500, margins 10, step 5 and index 3 give 480 - 15 =
            // 465.
            return ((this.areaWidth - this.marginLeft) - this.marginRight) - (this.lineLengthOfX * index);
        }

        // the y of price
        private int getPriceY(double price)
        {
            // maxPrice lands on marginTop and lower prices fall by quantityOfY per unit; max 110,
            // price 105, scale 4 and top 10 give 30.
            return this.marginTop + Convert.ToInt32((this.maxPrice - price) * this.quantityOfY);
        }
    }
}
