/*
Rectangle:
(0,0)     (100, 0)
    +-------->
    | (20,20) +-------> (120,20)
    |    +    |
    | (20,120)+-------> (120, 120)
    V         |
(0,100)   (100,100)
 
*/

namespace NorbeRo
{
    //From Worldview's CRect class;
    public class CRect
    {
        /*
        <LEFT>0</LEFT> 
        <TOP>0</TOP>
        <RIGHT>-99</RIGHT>
        <BOTTOM>-99</BOTTOM>	
        */

        public CRect()
        {
        }

        //ctor
        public CRect(CRect src)
        {
            CopyCRect(src);
        }

        public void CopyCRect(CRect src)
        {
            left = src.left;
            right = src.right;
            top = src.top;
            bottom = src.bottom;
        }

        public CRect(int l, int t, int r, int b)
        {
            SetPosition(l, t, r, b);
        }

        public void SetPosition(int l, int t, int r, int b)
        {
            left = l;
            top = t;
            right = r;
            bottom = b;
        }

        /// <summary>
        /// Width and Height are plain differences, so a rect still at the -99 defaults measures 0.
        /// SetRectToDestPosAndSize and ToRectangle use the same right = left + width rule.
        /// </summary>
        public int Width()
        {
            return (right - left);
        }

        public int Height()
        {
            return (bottom - top);
        }
        /// <summary>
        /// -99 on all four sides is the unset state that the UpdateOuterBounds methods look for, so
        /// a reset rect can be grown from nothing.
        /// </summary>
        public void Reset()
        {
            left = right = top = bottom = -99;
        }

        /// <summary>
        /// Scales about the centre and writes into the caller's outRect. The centre is halved in
        /// integers before becoming a double. For (0,0,5,5) with scale 2, centreX = 0 + 5/2 = 2 and
        /// newW = 10, so left = (int)(2 - 5) = -3 and right = 7. The width is 10, but the result
        /// sits half a unit left of the true centre 2.5.
        /// </summary>
        public static void GetScaledRect(CRect inRect, CRect outRect, double scale)
        {
            double newW = inRect.Width() * scale;
            double newH = inRect.Height() * scale;

            double centreX = inRect.left + inRect.Width() / 2;
            double centreY = inRect.top + inRect.Height() / 2;

            outRect.left = (int)(centreX - newW / 2.0);
            outRect.top = (int)(centreY - newH / 2.0);
            outRect.right = (int)(centreX + newW / 2.0);
            outRect.bottom = (int)(centreY + newH / 2.0);

        }


        public double GetMiddleX()
        {
            // Halves in floating point, unlike GetScaledRect: left 0 and right 5 give 2.5.
            return (left + right) / 2.0;
        }
        public double GetMiddleY()
        {
            return (top + bottom) / 2.0;
        }

        public void GetCentreOfRect(ref POS2D posForCaller)
        {
            posForCaller.x = GetMiddleX();
            posForCaller.y = GetMiddleY();
        }

        public void GetCentreBottomOfRect(ref POS2D posForCaller)
        {
            posForCaller.x = GetMiddleX();
            // The horizontal middle paired with the bottom edge gives the point at the rect's
            // bottom centre.
            posForCaller.y = bottom;
        }

        //For instance, in the HMI menu's, Menu_ButtonsDraw_Visible_MouseHovers(), where we update the 4-metre billboard of the HMI
        //menu's, we determine the bounding-box of entire HMI menu (incl. all buttons) by updating the Menu_eachViewBounds_Array
        //with the std::min() and max() for each bounding box. [15.01.09]
        public void UpdateOuterBoundsFromRect(CRect src)
        {
            //Update (increase) the whole Window Bounding Box with the new tile/title (button) bounding box size.
            if (src.left < left || left == -99)
                left = src.left;
            // Each side only widens, except that a side still at -99 takes src's value outright,
            // so a genuine coordinate of -99 is treated as unset too. From Reset, adding
            // (10,10,20,20) and then (0,15,30,18) gives left 0, top 10, right 30, bottom 20.
            if (src.right > right || right == -99)
                right = src.right;
            if (src.top < top || top == -99)
                top = src.top;
            if (src.bottom > bottom || bottom == -99)
                bottom = src.bottom;

        }
        /// <summary>
        /// Same growth rule for one point. The comparison uses the double value, but the stored
        /// side is truncated toward zero, so x 3.7 stores 3.
        /// </summary>
        public void UpdateOuterBoundsFromPoint(POS2D point)
        {
            //Update (increase) the whole Window Bounding Box with the new tile/title (button) bounding box size.
            if (point.x < left || left == -99)
                left = (int)point.x;
            if (point.x > right || right == -99)
                right = (int)point.x;
            if (point.y < top || top == -99)
                top = (int)point.y;
            if (point.y > bottom || bottom == -99)
                bottom = (int)point.y;

        }

        /// <summary>
        /// Edges are inclusive: with left 0 and right 10, X values of 0 and 10 are inside and 11 is
        /// not.
        /// </summary>
        public bool IsPointInsideRect(int X, int Y)
        {
            if (X < left)
                return false;
            if (X > right)
                return false;
            if (Y < top)
                return false;
            if (Y > bottom)
                return false;

            return true;
        }

        public bool IsPointInsideRect(POS2D point)
        {
            // Truncation toward zero turns x = -0.5 into 0, which counts as inside a rect with
            // left 0.
            return IsPointInsideRect((int)point.x, (int)point.y);
        }

        /// <summary>
        /// Integer division truncates toward zero: lefts 1 and 2 average to 1, and lefts -1 and -2
        /// average to -1.
        /// </summary>
        public static CRect GetAverageRect(CRect rect1, CRect rect2)
        {
            return (new CRect
            {
                left = (rect1.left + rect2.left) / 2,
                right = (rect1.right + rect2.right) / 2,
                top = (rect1.top + rect2.top) / 2,
                bottom = (rect1.bottom + rect2.bottom) / 2
            });
        }

        public static CRect GetOffsettedRect(CRect srcRect, int Xoffset, int Yoffset)
        {
            // Works on a copy, so srcRect is left unchanged.
            CRect offsettedRect = new CRect(srcRect);

            offsettedRect.left = offsettedRect.left + Xoffset;
            offsettedRect.right = offsettedRect.right + Xoffset;
            offsettedRect.top = offsettedRect.top + Yoffset;
            offsettedRect.bottom = offsettedRect.bottom + Yoffset;

            return offsettedRect;
        }


        public static CRect GetOffsettedRect(CRect srcRect, POS2D pos2D)
        {
            return GetOffsettedRect(srcRect, (int)pos2D.x, (int)pos2D.y);
        }

        /// <summary>
        /// Storing right as leftX + width means Width() returns width again.
        /// </summary>
        public void SetRectToDestPosAndSize(int leftX, int topY, int width, int height)
        {
            left = leftX;
            top = topY;
            right = leftX + width;
            bottom = topY + height;
        }

        /// <summary>
        /// Integer halving makes odd sizes lose one: width 5 centred at 10 gives left 8 and right
        /// 12, so Width() is 4.
        /// </summary>
        public void SetRectCentredAtPosWithSize(int Xcen, int Ycen, int width, int height)
        {
            left = Xcen - width / 2;
            top = Ycen - height / 2;
            right = Xcen + width / 2;
            bottom = Ycen + height / 2;
        }

        /// <summary>
        /// Each side is only pulled inward and never checked against the opposite side. A rect
        /// wholly outside maxRect, such as left 200 and right 250 cropped to 0..100, ends with left
        /// 200, right 100 and a negative Width().
        /// </summary>
        public void CropRectToFitInRect(CRect maxRect)
        {
            //Constrain/limit the size of the (src) Rect to be within the the Path Coordinate data window.
            if (left < maxRect.left)
                left = maxRect.left;
            if (right > maxRect.right)
                right = maxRect.right;
            if (top < maxRect.top)
                top = maxRect.top;
            if (bottom > maxRect.bottom)
                bottom = maxRect.bottom;

        }

        /// <summary>
        /// System.Drawing.Rectangle takes position and size. Rectangle_to_CRect reads Right and
        /// Bottom (X + Width, Y + Height), so the two conversions round-trip.
        /// </summary>
        public System.Drawing.Rectangle ToRectangle()
        {
            return (new System.Drawing.Rectangle(left, top, Width(), Height()));
        }


        public static CRect Rectangle_to_CRect(System.Drawing.Rectangle rectangle)
        {
            return (new CRect(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom));
        }

        public static CRect[] rectangleArr_toCRectArr(System.Drawing.Rectangle[] rectangleArr)
        {
            CRect[] cRectArr = new CRect[rectangleArr.Length];
            for (int i = 0; i < rectangleArr.Length; i++)
            {
                System.Drawing.Rectangle rect = rectangleArr[i];
                cRectArr[i] = Rectangle_to_CRect(rect);
            }

            return cRectArr;
        }


        /// <summary>
        /// Maps fractions of the image to pixels, truncating each product: 0.25 of 640 gives 160,
        /// and 0.999 of 640 gives 639.
        /// </summary>
        public static CRect ProportionDRect_toPixelCRect(DRect proportionDRect, int widthInPixels, int heightIntPixels)
        {
            return (new CRect
            {
                left = (int)(proportionDRect.left * widthInPixels),
                right = (int)(proportionDRect.right * widthInPixels),
                top = (int)(proportionDRect.top * heightIntPixels),
                bottom = (int)(proportionDRect.bottom * heightIntPixels)
            });
        }

        /// <summary>
        /// The area is the product of the per-axis overlaps from MATH.GetRangeOverlap, so a zero
        /// overlap on either axis makes the whole result zero.
        /// </summary>
        public static double GetOverlapBetween_CRects(CRect rect1, CRect rect2)
        {
            
            //Get the overlap in range for the X and Y coordinates
            double overlapX = MATH.GetRangeOverlap(rect1.left, rect1.right, rect2.left, rect2.right);
            double overlapY = MATH.GetRangeOverlap(rect1.top, rect1.bottom, rect2.top, rect2.bottom);

            //Multiple the X and Y coords to get the overlap in area
            return overlapX * overlapY;
        }


        /// <summary>
        /// -99 on every side is the unset default that Reset restores and the UpdateOuterBounds
        /// methods test for.
        /// </summary>
        public int left = -99, right = -99, top = -99, bottom = -99;
    };


    //DOUBLE precision version of a RECT (instead of int);
    public class DRect
    {
        public DRect() { }//Std ctor;
        //ctor
        public DRect(DRect src)
        {
            CopyFromSrc(src);
        }

        public void CopyFromSrc(DRect src)
        {
            left = src.left;
            right = src.right;
            top = src.top;
            bottom = src.bottom;
        }

        public DRect(double l, double t, double r, double b)
        {
            left = l;
            top = t;
            right = r;
            bottom = b;
        }

        //Used to convert from "CRect" -type class to here;
        public DRect(CRect crect)
        {
            // Integer sides convert exactly to double, so -99 unset markers carry over as -99.
            left = crect.left;
            right = crect.right;
            top = crect.top;
            bottom = crect.bottom;
        }

        public double Width()
        {
            return (right - left);
        }

        public double Height()
        {
            return (bottom - top);
        }

        /// <summary>
        /// Scales about the origin, not the centre as CRect.GetScaledRect does: left 10 and right
        /// 20 scaled by 2 become 20 and 40. Returns a new DRect and leaves this one unchanged.
        /// </summary>
        public DRect GetScaledDRect(double Xscale, double Yscale)
        {
            return (new DRect
            {
                left = left * Xscale,
                right = right * Xscale,
                top = top * Yscale,
                bottom = bottom * Yscale
            });
        }

        public DRect GetOffsettedDRect(double Xoffset, double Yoffset)
        {
            return (new DRect
            {
                left = left + Xoffset,
                right = right + Xoffset,
                top = top + Yoffset,
                bottom = bottom + Yoffset
            });
        }

        public void CopyFromCRect(CRect srcRect)
        {
            left = srcRect.left;
            top = srcRect.top;
            right = srcRect.right;
            bottom = srcRect.bottom;
        }

        public void LimitRect(DRect maxRect)
        {
            // Each side goes through MATH.LimitDouble with maxRect's span on its own axis. Left
            // and right both use maxRect's left..right, and top and bottom both use its
            // top..bottom.
            this.left = MATH.LimitDouble(left, maxRect.left, maxRect.right);
            this.right = MATH.LimitDouble(right, maxRect.left, maxRect.right);
            this.top = MATH.LimitDouble(top, maxRect.top, maxRect.bottom);
            this.bottom = MATH.LimitDouble(bottom, maxRect.top, maxRect.bottom);
        }

        /// <summary>
        /// Only ever shrinks, about the centre. Top 0 and bottom 100 with newHeight 40 give centre
        /// 50, top 30 and bottom 70, while a rect already 20 high is left as it is.
        /// </summary>
        public void LimitHeight(double newHeight)
        {
            double centreY = (top + bottom) / 2.0;
            double minY = centreY - newHeight / 2.0;
            double maxY = centreY + newHeight / 2.0;

            if (top < minY)
                top = minY;
            if (bottom > maxY)
                bottom = maxY;
        }

        public double left = -99, right = -99, top = -99, bottom = -99;
    };

    public class FRect
    {
        public FRect() { }//Std ctor;
        //ctor
        public FRect(FRect src)
        {
            CopyFromSrc(src);
        }

        public void CopyFromSrc(FRect src)
        {
            left = src.left;
            right = src.right;
            top = src.top;
            bottom = src.bottom;
        }

        public FRect(float l, float t, float r, float b)
        {
            left = l;
            top = t;
            right = r;
            bottom = b;
        }

        //Used to convert from "CRect" -type class to here;
        public FRect(CRect crect)
        {
            left = crect.left;
            right = crect.right;
            top = crect.top;
            bottom = crect.bottom;
        }

        /// <summary>
        /// Float arithmetic with the same right-minus-left rule as CRect, so -99 defaults also
        /// measure 0.
        /// </summary>
        public float Width()
        {
            return (right - left);
        }

        public float Height()
        {
            return (bottom - top);
        }

        public void CopyFromCRect(CRect srcRect)
        {
            left = srcRect.left;
            top = srcRect.top;
            right = srcRect.right;
            bottom = srcRect.bottom;
        }

        public float left = -99, right = -99, top = -99, bottom = -99;
    };
}
