/*
 * Tests the command-line entry point end to end: three coloured images go into a shared temporary
 * folder, Main is invoked by reflection with fixed arguments, and the written gif is read back and
 * coalesced so each frame can be checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GifFlippingBook;
using ImageMagick;
using Xunit;

namespace GifFlippingBookExe.Tests
{
   public class ProgramTests
   {
       static readonly string dir = Directory.CreateTempSubdirectory().FullName;
       static readonly MagickColor[] colors = { MagickColors.Red, MagickColors.Blue, MagickColors.Lime };
       static readonly MethodInfo main = typeof(GifFlippingBookCreator).Assembly.EntryPoint;

       //Three images of other colors and sizes, written in reverse name order, and one of a refused format
       static ProgramTests()
       {
           for (int i = 0; i < 3; i++)
           {
               string file = Path.Combine(dir, "f" + i + ".png");
               new MagickImage(colors[i], 40 + 60 * (uint)i, 120 - 30 * (uint)i).Write(file);
               // Dates fall as i rises (3, 2, 1 January), so write order is f2, f1, f0, the
               // reverse of name order.
               File.SetLastWriteTimeUtc(file, new DateTime(2020, 1, 3 - i));
           }
           new MagickImage(MagickColors.Red, 10, 10).Write(Path.Combine(dir, "f.tif"));
       }

       //Runs Program's own Main
       static object Run(string color, string format, string option)
       {
           // The test expects a 300 by 200 frame and 10 fps from these values.
           string[] args = { "200", "300", "10", color, "5", dir, format, option, Path.Combine(dir, "book.gif"), Path.Combine(dir, "tmp"), "x" };
           return main.Invoke(null, new object[] { args });
       }

       //The frames of the written gif, as shown
       static MagickImageCollection Book(string format, string option)
       {
           Assert.Equal(0, Run("White", format, option));
           MagickImageCollection frames = new MagickImageCollection(Path.Combine(dir, "book.gif"));
           // Coalesce rebuilds whole frames from the transparency-optimized ones.
           frames.Coalesce();
           return frames;
       }

       [Fact]
       public void MakesTheFlippingBookInTheChosenOrder()
       {
           MagickImageCollection frames = Book("png", "2");
           // A delay of 10 hundredths comes from Math.Round(100 / 10).
           Assert.All(frames, f => Assert.Equal((300u, 200u, 10u), (f.Width, f.Height, f.AnimationDelay)));
           Assert.Equal(colors, frames.Select(f => f.GetPixels().GetPixel(150, 100).ToColor()));
           // f0 is 40 by 120, so fitted into 200 rows it leaves white margins at the sides.
           Assert.Equal(MagickColors.White, frames[0].GetPixels().GetPixel(0, 0).ToColor());
           Assert.True(File.Exists(Path.Combine(dir, "tmp", "x2.png")));
           Assert.Equal(colors.Reverse(), Book(".png", "1").Select(f => f.GetPixels().GetPixel(150, 100).ToColor()));
       }

       [Fact]
       public void RefusesWrongArguments()
       {
           // Ten null entries are expected to give -1.
           Assert.Equal(-1, main.Invoke(null, new object[] { new string[10] }));
           Assert.Equal(-1, Run("Purple", "png", "2"));
           Assert.Equal(-1, Run("Red", "tif", "2"));
           Assert.Equal(-1, Run("Red", "png", "3"));
       }
   }
}
