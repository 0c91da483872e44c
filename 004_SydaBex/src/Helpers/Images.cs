/*
 * Decodes image bytes with System.Drawing, corrects rotation from the EXIF orientation tag, scales
 * images to fit a 150 by 150 box without changing their proportions, and encodes the results back
 * to byte arrays. ConvertJPGToICO decodes its input, passes it through ResizeImage (which gets its
 * target size from ResizeKeepAspect) and encodes the result as JPEG. FixOrientation works on its
 * own and keeps the source's encoded format. ImageToByteArray and ImageFromByteArray are separate
 * JPEG-encode and plain-decode helpers, and the methods share no state.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace SydaBex.Helpers
{
    public static class Images
    {
        /// <summary>
        /// Takes a database-style value: DBNull gives an empty array, and any other value must be a
        /// byte array holding an encoded image. The result is the JPEG bytes of the image scaled by
        /// ResizeImage, so a 600x400 picture comes back as 150x100.
        /// </summary>
        public static byte[] ConvertJPGToICO(object picture)
        {
            byte[] resizedPicture;

            // DBNull is checked before the cast because casting it to byte[] would throw.
            if (picture is DBNull) { return resizedPicture = new byte[] { }; }

            using Image src = Image.FromStream(new MemoryStream((byte[])picture), true, true);
            using Image img = ResizeImage(src);
            MemoryStream mem = new MemoryStream();
            // The output is JPEG whatever the input format was.
            img.Save(mem, System.Drawing.Imaging.ImageFormat.Jpeg);
            resizedPicture = new byte[mem.Length];
            return mem.ToArray();
        }
        /// <summary>
        /// Rotates the decoded pixels to match the EXIF orientation tag 0x0112 and returns the
        /// image encoded in its original raw format. Null or empty input throws ArgumentException.
        /// </summary>
        public static byte[] FixOrientation(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                throw new ArgumentException("Image bytes are empty.", nameof(bytes));

            using (var ms = new MemoryStream(bytes))
            using (Image img = Image.FromStream(ms, useEmbeddedColorManagement: true, validateImageData: true))
            {
                // Orientation 1 means no change, and it stays in effect when the tag is missing or
                // can't be read.
                int orientation = 1;
                if (img.PropertyIdList.Contains(0x0112)) // PropertyTagOrientation
                {
                    try
                    {
                        // The first two bytes of the property data are read as an unsigned 16-bit
                        // value in the machine's byte order.
                        orientation = BitConverter.ToUInt16(img.GetPropertyItem(0x0112).Value, 0);
                    }
                    catch { /* keep default orientation */ }
                }

                // Copying into a new Bitmap gives an image that RotateFlip can change separately
                // from the stream-backed source.
                using (Bitmap fixedImg = new Bitmap(img))
                {
                    // rotate/flip
                    switch (orientation)
                    {
                        // Only values 3, 6 and 8 (pure rotations) are handled; any other value,
                        // including the mirrored ones, leaves the pixels unchanged.
                        case 3: fixedImg.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
                        case 6: fixedImg.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
                        case 8: fixedImg.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
                    }

                    // optional: remove EXIF orientation so client won’t rotate again
                    try
                    {
                        if (fixedImg.PropertyIdList.Contains(0x0112))
                            fixedImg.RemovePropertyItem(0x0112);
                    }
                    catch { /* some images may not allow property removal */ }

                    using (MemoryStream outMs = new MemoryStream())
                    {
                        // Save in the same raw format (or use JPEG if you prefer)
                        var format = img.RawFormat;
                        // Saving with the source's RawFormat keeps a PNG as PNG and a JPEG as
                        // JPEG.
                        fixedImg.Save(outMs, format);
                        return outMs.ToArray();
                    }
                }
            }
        }

        // Resize image by keeping aspect ratio
        public static Size ResizeKeepAspect(Size src, int maxWidth, int maxHeight)
        {
            // The smaller of the two ratios is used so that both sides fit. For example, 600x400
            // into 150x150 gives min(0.25, 0.375) = 0.25, which makes 150x100. Sources smaller
            // than the box are scaled up. Math.Round on decimal sends midpoints to the even
            // number.
            decimal ratio = Math.Min((decimal)maxWidth / src.Width, (decimal)maxHeight / src.Height);
            return new Size((int)Math.Round(src.Width * ratio), (int)Math.Round(src.Height * ratio));
        }

        /// <summary>
        /// Draws the image into a new bitmap sized by ResizeKeepAspect for a 150x150 box, using
        /// high-quality bicubic interpolation. The caller owns the returned bitmap and must dispose
        /// it.
        /// </summary>
        public static Image ResizeImage(Image imgToResize)
        {
            // Calculate new size while keeping aspect ratio
            Size newSize = ResizeKeepAspect(imgToResize.Size, 150, 150);

            Bitmap b = new Bitmap(newSize.Width, newSize.Height);
            Graphics g = Graphics.FromImage(b);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(imgToResize, 0, 0, newSize.Width, newSize.Height);
            g.Dispose();

            return (Image)b;
        }

        /// <summary>
        /// Encodes as JPEG whatever the image's original format was.
        /// </summary>
        public static byte[] ImageToByteArray(Image imageIn)
        {
            var ms = new MemoryStream();
            imageIn.Save(ms, ImageFormat.Jpeg);
            return ms.ToArray();
        }

        public static Image? ImageFromByteArray(byte[] byteArrayIn)
        {
            // The stream is not disposed here because an Image from FromStream needs its stream
            // open for as long as the image is used.
            var ms = new MemoryStream(byteArrayIn);
            return Image.FromStream(ms);
        }
    }
}
