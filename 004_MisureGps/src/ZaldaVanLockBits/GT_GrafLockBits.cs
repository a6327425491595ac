/*
 * Writes lines and filled rectangles straight into raw bitmap bytes. Each routine comes in two
 * forms: one takes a managed byte array and the other takes a pointer plus its length in bytes. A
 * pixel at (x, y) starts at byte ByteXPixel*x + Stride*y. Its blue, green and red bytes are
 * written in that order, and any further bytes of the pixel are left untouched. Every write is
 * skipped unless its index is non-negative and three bytes fit before the end of the buffer.
 */
namespace ZaldaVanLockBits
{
    public class GT_GrafLockBits
    {
        /// <summary>
        /// Uses the longer axis as the loop variable, so the line has no gaps. A zero-length line
        /// draws nothing.
        /// </summary>
        public void DrawLine(int inp_XxDa, int inp_XxA, int inp_YyDa, int inp_YyA, int inp_ByteXPixel,
                                    int inp_BmpStride, System.Drawing.Color inp_Colore, ref byte[] io_TabPixel)
        {
            int lenXx = inp_XxA - inp_XxDa;
            int lenYy = inp_YyA - inp_YyDa;
            // The comparison uses absolute lengths, and each loop steps from the start coordinate
            // toward the end coordinate in either direction. The end coordinate itself is not
            // drawn.
            if (System.Math.Abs(lenXx) > System.Math.Abs(lenYy))
            {
                for (int ix = inp_XxDa; ix != inp_XxA; ix += System.Math.Sign(lenXx))
                {
                    // The other coordinate is interpolated and truncated toward zero. For example,
                    // from (0,0) to (10,4), ix = 5 gives iY = (int)(4*0.5) = 2.
                    int iY = inp_YyDa + (int)(lenYy * ((ix - inp_XxDa) / (double)lenXx));
                    int indiceDiratta = inp_ByteXPixel * ix + inp_BmpStride * iY;
                    // The limit of Length-2 ensures the three writes at index, index+1 and index+2
                    // stay inside the array.
                    if (indiceDiratta >= 0 && indiceDiratta < io_TabPixel.Length - 2)
                    {
                        io_TabPixel[indiceDiratta] = inp_Colore.B;
                        io_TabPixel[indiceDiratta + 1] = inp_Colore.G;
                        io_TabPixel[indiceDiratta + 2] = inp_Colore.R;
                    }
                }
            }
            else
            {
                for (int iY = inp_YyDa; iY != inp_YyA; iY += System.Math.Sign(lenYy))
                {
                    // This is the steep case. X is interpolated from Y in the same way, and the
                    // divisor is non-zero because the loop only runs when lenYy differs from zero.
                    int iX = inp_XxDa + (int)(lenXx * ((iY - inp_YyDa) / (double)lenYy));
                    int indiceDiratta = inp_ByteXPixel * iX + inp_BmpStride * iY;
                    if (indiceDiratta >= 0 && indiceDiratta < io_TabPixel.Length - 2)
                    {
                        io_TabPixel[indiceDiratta] = inp_Colore.B;
                        io_TabPixel[indiceDiratta + 1] = inp_Colore.G;
                        io_TabPixel[indiceDiratta + 2] = inp_Colore.R;
                    }
                }
            }
        }
        /// <summary>
        /// Same as DrawLine, but writes through a pointer. inp_AreaBitMapLen must be the number of
        /// bytes that io_Ptr can address, because it is the only bound checked.
        /// </summary>
        public unsafe void DrawLineUnsafe(int inp_XxDa, int inp_XxA, int inp_YyDa, int inp_YyA, int inp_ByteXPixel,
                                    int inp_BmpStride, System.Drawing.Color inp_Colore, int inp_AreaBitMapLen, byte* io_Ptr)
        {
            int lenXx = inp_XxA - inp_XxDa;
            int lenYy = inp_YyA - inp_YyDa;

            if (System.Math.Abs(lenXx) > System.Math.Abs(lenYy))
            {
                for (int ix = inp_XxDa; ix != inp_XxA; ix += System.Math.Sign(lenXx))
                {
                    int iY = inp_YyDa + (int)(lenYy * ((ix - inp_XxDa) / (double)lenXx));
                    int indiceDiratta = inp_ByteXPixel * ix + inp_BmpStride * iY;
                    if (indiceDiratta >= 0 && indiceDiratta < inp_AreaBitMapLen - 2)
                    {
                        io_Ptr[indiceDiratta] = inp_Colore.B;
                        io_Ptr[indiceDiratta + 1] = inp_Colore.G;
                        io_Ptr[indiceDiratta + 2] = inp_Colore.R;
                    }
                }
            }
            else
            {
                for (int iY = inp_YyDa; iY != inp_YyA; iY += System.Math.Sign(lenYy))
                {
                    int iX = inp_XxDa + (int)(lenXx * ((iY - inp_YyDa) / (double)lenYy));
                    int indiceDiratta = inp_ByteXPixel * iX + inp_BmpStride * iY;
                    if (indiceDiratta >= 0 && indiceDiratta < inp_AreaBitMapLen - 2)
                    {
                        io_Ptr[indiceDiratta] = inp_Colore.B;
                        io_Ptr[indiceDiratta + 1] = inp_Colore.G;
                        io_Ptr[indiceDiratta + 2] = inp_Colore.R;
                    }
                }
            }
        }
        public void FillRectangle(int inp_XxDa, int inp_YyDa, int inp_Width, int inp_Height,
                                    int inp_ByteXPixel, int inp_BmpStride,
                                    System.Drawing.Color inp_Colore, ref byte[] io_TabPixel)
        {
            // Covers the half-open ranges [x, x+width) and [y, y+height). A zero or negative width
            // or height draws nothing.
            int xFin = inp_XxDa + inp_Width, yFin = inp_YyDa + inp_Height;
            int lenTotDiratta = io_TabPixel.Length - 2;
            byte bComp = inp_Colore.B, gComp = inp_Colore.G, rComp = inp_Colore.R;
            for (int iy = inp_YyDa; iy < yFin; iy++)
            {
                // The row offset is computed once per row. For example, at x = 2, y = 1 with 3
                // bytes per pixel and a stride of 30, the pixel starts at byte 36.
                int indiceY = inp_BmpStride * iy;
                for (int ix = inp_XxDa; ix < xFin; ix++)
                {
                    int indiceDiratta = inp_ByteXPixel * ix + indiceY;
                    if (indiceDiratta >= 0 && indiceDiratta < lenTotDiratta)
                    {
                        io_TabPixel[indiceDiratta] = bComp;
                        io_TabPixel[indiceDiratta + 1] = gComp;
                        io_TabPixel[indiceDiratta + 2] = rComp;
                    }
                }
            }
        }
        /// <summary>
        /// Same as FillRectangle, but writes through a pointer. The bound comes from
        /// inp_AreaBitMapLen instead of an array length.
        /// </summary>
        public unsafe void FillRectangleUnsafe(int inp_XxDa, int inp_YyDa, int inp_Width, int inp_Height,
                                    int inp_ByteXPixel, int inp_BmpStride,
                                    System.Drawing.Color inp_Colore, int inp_AreaBitMapLen, byte* io_Ptr)
        {
            int xFin = inp_XxDa + inp_Width, yFin = inp_YyDa + inp_Height;
            int lenTotDiratta = inp_AreaBitMapLen - 2;
            byte bComp = inp_Colore.B, gComp = inp_Colore.G, rComp = inp_Colore.R;
            for (int iy = inp_YyDa; iy < yFin; iy++)
            {
                int indiceY = inp_BmpStride * iy;
                for (int ix = inp_XxDa; ix < xFin; ix++)
                {
                    int indiceDiratta = inp_ByteXPixel * ix + indiceY;
                    if (indiceDiratta >= 0 && indiceDiratta < lenTotDiratta)
                    {
                        io_Ptr[indiceDiratta] = bComp;
                        io_Ptr[indiceDiratta + 1] = gComp;
                        io_Ptr[indiceDiratta + 2] = rComp;
                    }
                }
            }
        }
    }
}
