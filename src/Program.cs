using System;
using GifFlippingBook;
using System.IO;

namespace GifFlippingBookExe
{
   //Program d'exe pour l'edition du gif
   class Program
   {
       //INPUTS
       //Argument 1: int GifHeight
       //Argument 2: int GifWidth
       //Argument 3: double Frame Per Second
       //Argument 4: string Frame background color ('Red', 'Black', 'White' valid colors)
       //Argument 5: int Tolerance
       //Argument 6: string Path of input directory (Directory)
       //Argument 7: string Format of input image files (Formats valids : .jpg, .gif, .jpeg, .png, .bmp)
       //Argument 8: int Option: 1 => Directory Files, Choice : 2 => File Names
       //Argument 9: string Path of output file (File)
       //Argument 10: string Path temporary Folder to save Intermediate Files
       //Argument 11: string Name of the Intermediate Files
       static int Main(string[] args)
       {
           // Exactly eleven arguments are required, the last included, so a missing or extra one
           // returns -1 before anything is parsed.
           if (args.Length != 11)
           {
               Console.WriteLine("Invalid number of parameters");
               return -1;
           }
           //The height of the gif file
           int GifHeight = Convert.ToInt32(args[0]);
           //The width of the gif file
           int GifWidth = Convert.ToInt32(args[1]);
           //The frame rate per second
           double FPS = Convert.ToDouble(args[2]);
           //The background color of the gif file; valid colors: red, white, black
           string color = args[3];
           //The quality of the gif file
           int Tolerance = Convert.ToInt32(args[4]);
           //Path of the directory where the input images are
           string PathOfDirectory = args[5];
           //Format of the images given as inputs
           string format = args[6];
           // Accepts the format with or without its dot, so "png" and ".png" both become ".png".
           if (!format.StartsWith("."))
           {
               format = "." + format;
           }
           //Option used
           int Option = Convert.ToInt32(args[7]);
           //File path where to save the created .gif file
           string PathToSaveTo = args[8];
           //Path to the temporary folder where will be saved intermediate files
           string pathToTmpFolder = args[9];
           string miniFlipper = args[10];
           try
           {
               GifFlippingBookCreator gifCreator = new GifFlippingBookCreator();
               gifCreator.CreateGifFlippingBook(GifHeight, GifWidth, FPS, color, Tolerance, PathOfDirectory, format, Option, PathToSaveTo, pathToTmpFolder, miniFlipper);
               gifCreator = null;
               // The second collect and wait reclaim objects whose finalizers ran in the first
               // pass, so resources held by the creator are released before the process returns.
               GC.Collect();
               GC.WaitForPendingFinalizers();
               GC.Collect();
               GC.WaitForPendingFinalizers();
           }
           catch (Exception ex)
           {
               // Any failure inside the creator is reported by its message only, and the caller
               // sees -1.
               Console.WriteLine(ex.Message);
               return -1;
           }
           // Returned only when the creator finished without throwing.
           return 0;
       }
   }
}
