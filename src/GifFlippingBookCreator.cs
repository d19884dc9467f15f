using System;
using System.IO;
using System.Linq;
using ImageMagick;

namespace GifFlippingBook
{
   //Creator of the flipping book gif from the images of a directory
   public class GifFlippingBookCreator
   {
       public void CreateGifFlippingBook(int height, int width, double fps, string color, int tolerance, string pathOfDirectory, string format, int option, string pathToSaveTo, string pathToTmpFolder, string name)
       {
           if (!new[] { "red", "black", "white" }.Contains(color.ToLowerInvariant()))
           {
               throw new ArgumentException("Invalid color: " + color);
           }
           if (!new[] { ".jpg", ".gif", ".jpeg", ".png", ".bmp" }.Contains(format))
           {
               throw new ArgumentException("Invalid format: " + format);
           }
           //Option 1: order of writing, option 2: order of names
           FileInfo[] files = new DirectoryInfo(pathOfDirectory).GetFiles("*" + format);
           files = option == 1 ? files.OrderBy(f => f.LastWriteTimeUtc).ToArray()
               : option == 2 ? files.OrderBy(f => f.Name, StringComparer.Ordinal).ToArray()
               : throw new ArgumentException("Invalid option: " + option);
           Directory.CreateDirectory(pathToTmpFolder);
           using (MagickImageCollection collection = new MagickImageCollection())
           {
               for (int i = 0; i < files.Length; i++)
               {
                   MagickImage frame = new MagickImage(files[i].FullName);
                   frame.Resize((uint)width, (uint)height);
                   frame.Extent((uint)width, (uint)height, Gravity.Center, new MagickColor(color));
                   //Intermediate file of the fitted frame
                   frame.Write(Path.Combine(pathToTmpFolder, name + i + ".png"));
                   //A gif counts delays in 1/100 s
                   frame.AnimationDelay = (uint)Math.Round(100 / fps);
                   //Pixels within the tolerance of the previous frame stay transparent
                   frame.ColorFuzz = new Percentage(tolerance);
                   collection.Add(frame);
               }
               collection.OptimizeTransparency();
               collection.Write(pathToSaveTo, MagickFormat.Gif);
           }
       }
   }
}
