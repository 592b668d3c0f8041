#pragma warning disable 1591

using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace RESIZER {
    
    
    /// <summary>
    /// Main
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class Main : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        int LastCode = 0;
        
        private bool _contentLoaded;
        
        public Main()
        {
            InitializeComponent();
        }
        protected override void OnContentRendered(EventArgs e) 
		{
			base.OnContentRendered(e);
            ProcessCommand(Environment.GetCommandLineArgs());

            App.RetCode = LastCode;
            this.Close(); //Termina el programa después de realizar las operaciones
		}
        //Procesa un comando RESIZER
        private void ProcessCommand(string[] args)
        {
            int h,Max, Percent;
            int numargs = args.Count();
            if (numargs < 3) 
            { LastCode = -1; return; }
            else
            {
                //RESIZE?
                if ((args[1].ToUpper() == "-RESIZE"))
                {
                    if (numargs < 4 || args[2].Length == 0) { LastCode = -1; return; }
                    //_x_?
                    if (args[2].ToUpper()[0] == 'X')
                    {
                        string val;
                        val = args[2].Substring(1);
                        if (!Int32.TryParse(val, out h))
                        { LastCode = -1; return; }
                        if (h <= 0)
                        { LastCode = -1; return; }
                        ResizeImageFile(args[3], -1, h, 0);
                    }
                    else
                    //X_?
                    if (args[2].ToUpper()[args[2].Count() - 1] == 'X')
                    {
                        string val;
                        val = args[2];
                        val = val.Remove(val.Length - 1);
                        if (!Int32.TryParse(val, out Max))
                        { LastCode = -1; return; }
                        if (Max <= 0)
                        { LastCode = -1; return; }
                        ResizeImageFile(args[3], Max, -1, 0);

                    }
                    else
                    //X%?
                    if (args[2].ToUpper()[args[2].Count() - 1] == '%')
                    {
                        string val;
                        val = args[2];
                        val = val.Remove(val.Length - 1);
                        if (!Int32.TryParse(val, out Percent))
                        { LastCode = -1; return; }
                        if (Percent <= 0)
                        { LastCode = -1; return; }
                        ResizeImageFile(args[3], -1, -1, Percent);

                    }
                    else
                    //X_X_(!)
                    if (args[2].ToUpper()[args[2].Count() - 1] == '!')
                    {
                        string val;
                        if (args[2].ToUpper().IndexOf('X') < 0) { LastCode = -1; return; }
                        val = args[2].Remove(args[2].ToUpper().IndexOf('X'));
                        int ancho, alto;
                        if (!Int32.TryParse(val, out ancho))
                        {
                            LastCode = -1;
                            return;
                        }
                            
                        val = args[2].Substring(args[2].ToUpper().IndexOf('X')+1);
                        val = val.Remove(val.Length - 1);
                        if (!Int32.TryParse(val, out alto))
                        {
                            LastCode = -1;
                            return;
                        }

                        if (ancho <= 0 || alto <= 0)
                        {
                            LastCode = -1;
                            return;
                        }
                        // resize
                        ResizeImageFile(args[3], ancho, alto, 0);
                    }
                    else { LastCode = -1; return; }
                }

                //Rotate?
                else
                if ((args[1].ToUpper() == "-ROTATE"))
                {
                    if (numargs < 4) { LastCode = -1; return; }
                    int Grados;
                    if (!int.TryParse(args[2],out Grados))
                    {
                        LastCode = -1;
                        return;
                    }
                    if (Grados % 90 != 0)
                    {
                        LastCode = -1; 
                        return; 
                    }
                    RotateImageFile(args[3], Grados);
                }
                else
                //convert input to output jpg
                if (args.Count() == 3)
                {
                    ConvertToJPG(args[1], args[2]);
                }
                else { LastCode = -1; return; }

            }
        }
        //Rota un archivo
        private void RotateImageFile(string RutaOriginal,int grados)
        {
            try
            {
                LastCode = -2;
                BitmapSource RotatedImage = RotateImage(RutaOriginal, grados);

                LastCode = -3;
                string NewName;
                NewName = RutaOriginal.ToUpper();
                if (NewName.Substring(NewName.Length - 5) == ".TIFF") { NewName = NewName.Substring(0, NewName.Length - 5) + ".JPG"; }
                if (NewName.Substring(NewName.Length - 4) == ".TIF") { NewName = NewName.Substring(0, NewName.Length - 4) + ".JPG"; }
                if (NewName.Substring(NewName.Length - 4) == ".PNG") { NewName = NewName.Substring(0, NewName.Length - 4) + ".JPG"; }
                if (NewName.Substring(NewName.Length - 4) == ".GIF") { NewName = NewName.Substring(0, NewName.Length - 4) + ".JPG"; }
                if (NewName.Substring(NewName.Length - 4) == ".BMP") { NewName = NewName.Substring(0, NewName.Length - 4) + ".JPG"; }

                LastCode = -4;
                using (FileStream stream = new FileStream(NewName + ".tmp", FileMode.Create))
                {
                    
                    JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(RotatedImage));
                   
                    encoder.QualityLevel = 100;
                    encoder.Save(stream);
                    stream.Close();
                }
                LastCode = -3;
                //borra el archivo original y pone el nuevo en su lugar
                File.Delete(RutaOriginal);
                File.Delete(NewName);
                File.Move(NewName + ".tmp", NewName);
            }
            catch
            {
                
                return;
            }
            LastCode = 0;
        }
        //Convierte un archivo a JPG
        private void ConvertToJPG(string Ruta,string RutaJPG)
        {
            try
            {
                LastCode = -2;
                var bi = new BitmapImage();
                bi.BeginInit();
                bi.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.UriSource = new Uri(Path.GetFullPath(Ruta));
                bi.EndInit();
                
                LastCode = -4;
                using (FileStream stream = new FileStream(RutaJPG, FileMode.Create))
                {
                    JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bi));
                    encoder.QualityLevel = 100;
                    encoder.Save(stream);
                    stream.Close();
                }

                

            }
            catch
            {
                return;
            }
            LastCode = 0;
        }
        //Redimensiona un archivo
        private void ResizeImageFile(string RutaOriginal,int maxX,int maxY,int percent)
        {
            try
            {
                LastCode = -2;
                BitmapSource ResizeImagen = ResizeImage(RutaOriginal, maxX, maxY, percent);
                LastCode = -3;
                string NewName;
                NewName = RutaOriginal.ToUpper();
                if (NewName.Substring(NewName.Length - 5) == ".TIFF") { NewName = NewName.Substring(0, NewName.Length - 5) + ".JPG"; }
                if (NewName.Substring(NewName.Length - 4) == ".TIF") { NewName = NewName.Substring(0, NewName.Length - 4) + ".JPG"; }
                if (NewName.Substring(NewName.Length - 4) == ".PNG") { NewName = NewName.Substring(0, NewName.Length - 4) + ".JPG"; }
                if (NewName.Substring(NewName.Length - 4) == ".GIF") { NewName = NewName.Substring(0, NewName.Length - 4) + ".JPG"; }
                if (NewName.Substring(NewName.Length - 4) == ".BMP") { NewName = NewName.Substring(0, NewName.Length - 4) + ".JPG"; }

                LastCode = -4;
                using (FileStream stream = new FileStream(NewName + ".tmp", FileMode.Create))
                {
                    
                    JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(ResizeImagen));
                    encoder.QualityLevel = 100;
                    encoder.Save(stream);
                    stream.Close();
                }
                LastCode = -3;
                //borra el archivo original y pone el nuevo en su lugar
                File.Delete(RutaOriginal);
                File.Delete(NewName);
                File.Move(NewName + ".tmp", NewName);
            }
            catch
            {
                
                return;
            }
            LastCode = 0;
        }
        //Rota la imagen
        private BitmapSource RotateImage(string RutaOrigen,int grados)
        {
            //original image
            
            var bi = new BitmapImage();
            bi.BeginInit();
            bi.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
            bi.CacheOption = BitmapCacheOption.OnLoad;
            bi.UriSource = new Uri(Path.GetFullPath(RutaOrigen));
            bi.EndInit();

            //rotated
            var bitmap = new TransformedBitmap();
            bitmap.BeginInit();
            bitmap.Source = bi;
            bitmap.Transform = new RotateTransform(grados);
            bitmap.EndInit();

            return bitmap;

        }
        //Redimensiona la imagen
        private BitmapSource ResizeImage(string RutaOrigen,int ResizeXMax,int ResizeYMax,int percent)
        {
            //tomar la imagen original
            int w, h;
            
            var bi = new BitmapImage();
            bi.BeginInit();
            bi.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
            bi.CacheOption = BitmapCacheOption.OnLoad;
            bi.UriSource = new Uri(Path.GetFullPath(RutaOrigen));
            bi.EndInit();

            //calcular nuevo tamaño
            double F;
            if (percent > 0)
            {
                w = (bi.PixelWidth * percent) / 100;
                h = (bi.PixelHeight * percent) / 100;
            }
            else if (ResizeXMax == -1)
            {
                F = (double)ResizeYMax / bi.PixelHeight;
                w = (int)Math.Round(F * bi.PixelWidth);
                h = (int)Math.Round(F * bi.PixelHeight);
                
            }
            else if (ResizeYMax == -1)
            {
                F = (double)ResizeXMax / bi.PixelWidth;
                w = (int)Math.Round(F * bi.PixelWidth);
                h = (int)Math.Round(F * bi.PixelHeight);
                
            }
            else
            {
                w = ResizeXMax;
                h = ResizeYMax;
            }
            

            Rect ResizeRect = new Rect(0, 0, w, h);
            //resize
            var visual = new DrawingVisual();
            using (var dc = visual.RenderOpen())
            {
                dc.DrawImage(bi, ResizeRect);
            }
            
            var rtb = new RenderTargetBitmap((int)(ResizeRect.Width),
                                             (int)(ResizeRect.Height),
                                            96d, 96d, PixelFormats.Default);
            rtb.Render(visual);
            return rtb;

        }
        
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/RESIZER;component/main.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\Main.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
    }
}
