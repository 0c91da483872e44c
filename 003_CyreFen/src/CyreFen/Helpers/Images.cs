/*
 * Shrinks stored picture bytes to a JPEG thumbnail: ConvertJPGToICO decodes them, ResizeImage
 * scales them through ResizeKeepAspect to fit 150 by 150, and the result is saved as JPEG. The
 * other two methods convert between Image and bytes on their own, also writing JPEG.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace CyreFen.Helpers;

public static class Images
{
    public static byte[] ConvertJPGToICO(object picture)
    {
        // A database null gives an empty array; any other value that is not a byte array makes the
        // cast below throw.
        if (picture is DBNull){
            return new byte[0];
        }

        using var imagen = System.Drawing.Image.FromStream(new MemoryStream((byte[])picture), useEmbeddedColorManagement: true, validateImageData: true);
        using var imageResized = ResizeImage(imagen);
        MemoryStream memoryStream = new();
        imageResized.Save(memoryStream, ImageFormat.Jpeg);
        return memoryStream.ToArray();
    }

    public static Size ResizeKeepAspect(Size src, int maxWidth, int maxHeight)
    {
        // The smaller ratio keeps both sides within bounds: 600x400 gives min(0.25, 0.375) = 0.25,
        // so 150x100. Smaller images are enlarged the same way.
        var rnd = Math.Min((decimal)maxWidth / src.Width, (decimal)maxHeight / src.Height);
        return new Size((int)decimal.Round(src.Width * rnd), (int)decimal.Round(src.Height * rnd));
    }

    public static Image ResizeImage(Image imgToResize)
    {
        var ridimensione = ResizeKeepAspect(imgToResize.Size, 150, 150);
        var b = new Bitmap(ridimensione.Width, ridimensione.Height);
        var g = Graphics.FromImage(b);
        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
        g.DrawImage(imgToResize, 0, 0, ridimensione.Width, ridimensione.Height);
        g.Dispose();

        return b;
    }

    /// <summary>
    /// method for converting an Image to byte array
    /// </summary>
    /// <param name="imageIn"> image to convert </param>
    public static byte[] ImageToByteArray(Image imageIn)
    {
        MemoryStream ms = new();
        imageIn.Save(ms, ImageFormat.Jpeg);
        return ms.ToArray();
    }

    /// <summary>
    /// method for converting a byte array to an Image
    /// </summary>
    /// <param name="byteArrayIn"> byte array </param>
    public static Image ImageFromByteArray(byte[] byteArrayIn)
    {
        // The stream stays open because the returned Image may still read from it.
        MemoryStream ms = new(byteArrayIn);
        return System.Drawing.Image.FromStream(ms);
    }
}
