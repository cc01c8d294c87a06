/*
 * Drives the main window of a cipher machine simulated by SD2. It builds the machine with a shared
 * Random and CommutationFillingSet, and shows the machine's settings in labels. It draws one
 * polyline per letter, tracing that letter through the commutator, the five slot discs and DiscR.
 * Each A–Z key press steps the machine and appends the result to tbOutput, then clears highlights,
 * redraws the wires and highlights the typed letter's path. The Settings, SlotDetail and file-load
 * paths work on the same machine instance, so updateState is what brings the display back in line
 * after any of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using WpfApplication1.Windows;
using System.IO;
using Microsoft.Win32;


namespace WpfApplication1
{
    /// <summary>
    /// Interaktionslogik für Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {

        #region fields

        //variables
        private SD2 machine;
        /// <summary>
        /// Created once in the constructor and handed to both SD2 and the Settings dialog, so the
        /// machine and the dialog share one Random and one CommutationFillingSet.
        /// </summary>
        private Random rand;
        private CommutationFillingSet cfs;
        /// <summary>
        /// Set to an empty array in the constructor, so the loop that adds A–Z items to these list
        /// boxes runs zero times.
        /// </summary>
        private ListBox[] lbdlist;
        /// <summary>
        /// Holds one polyline per letter. WiresPaint pushes them in A-to-Z order and a Stack
        /// enumerates newest first, so ElementAt(0) is the Z wire and ElementAt(25 - i) is the wire
        /// of letter index i.
        /// </summary>
        private Stack<Polyline> wires = new Stack<Polyline>();

        #region enumerables for Keyboard

        //columnes for labels
        List<Label> keybLabels = new List<Label>();
        /// <summary>
        /// These lists are filled A to Z in the constructor, so a list index equals the letter
        /// position passed in through AlphabetMap.charToInt; reordering the Add calls would
        /// highlight the wrong letters.
        /// </summary>
        List<Label> inLabels = new List<Label>();
        List<Label> outLabels = new List<Label>();
        List<Ellipse> inEllipse = new List<Ellipse>();
        List<Ellipse> outEllipse = new List<Ellipse>();

        #endregion

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// The StartUp window stays open while the form is built and is closed at the end.
        /// InitializeComponent must run before the lists are filled, because the named labels and
        /// ellipses only exist after it.
        /// </summary>
        public Window1()
        {
            
            

            
                StartUp sp = new StartUp();
                sp.Show();
                

            rand = new Random();
                cfs = new CommutationFillingSet();
                InitializeComponent();

                outEllipse.Add(eoutA);
                outEllipse.Add(eoutB);
                outEllipse.Add(eoutC);
                outEllipse.Add(eoutD);
                outEllipse.Add(eoutE);
                outEllipse.Add(eoutF);
                outEllipse.Add(eoutG);
                outEllipse.Add(eoutH);
                outEllipse.Add(eoutI);
                outEllipse.Add(eoutJ);
                outEllipse.Add(eoutK);
                outEllipse.Add(eoutL);
                outEllipse.Add(eoutM);
                outEllipse.Add(eoutN);
                outEllipse.Add(eoutO);
                outEllipse.Add(eoutP);
                outEllipse.Add(eoutQ);
                outEllipse.Add(eoutR);
                outEllipse.Add(eoutS);
                outEllipse.Add(eoutT);
                outEllipse.Add(eoutU);
                outEllipse.Add(eoutV);
                outEllipse.Add(eoutW);
                outEllipse.Add(eoutX);
                outEllipse.Add(eoutY);
                outEllipse.Add(eoutZ);

                inEllipse.Add(einA);
                inEllipse.Add(einB);
                inEllipse.Add(einC);
                inEllipse.Add(einD);
                inEllipse.Add(einE);
                inEllipse.Add(einF);
                inEllipse.Add(einG);
                inEllipse.Add(einH);
                inEllipse.Add(einI);
                inEllipse.Add(einJ);
                inEllipse.Add(einK);
                inEllipse.Add(einL);
                inEllipse.Add(einM);
                inEllipse.Add(einN);
                inEllipse.Add(einO);
                inEllipse.Add(einP);
                inEllipse.Add(einQ);
                inEllipse.Add(einR);
                inEllipse.Add(einS);
                inEllipse.Add(einT);
                inEllipse.Add(einU);
                inEllipse.Add(einV);
                inEllipse.Add(einW);
                inEllipse.Add(einX);
                inEllipse.Add(einY);
                inEllipse.Add(einZ);

                keybLabels.Add(ikA);
                keybLabels.Add(ikB);
                keybLabels.Add(ikC);
                keybLabels.Add(ikD);
                keybLabels.Add(ikE);
                keybLabels.Add(ikF);
                keybLabels.Add(ikG);
                keybLabels.Add(ikH);
                keybLabels.Add(ikI);
                keybLabels.Add(ikJ);
                keybLabels.Add(ikK);
                keybLabels.Add(ikL);
                keybLabels.Add(ikM);
                keybLabels.Add(ikN);
                keybLabels.Add(ikO);
                keybLabels.Add(ikP);
                keybLabels.Add(ikQ);
                keybLabels.Add(ikR);
                keybLabels.Add(ikS);
                keybLabels.Add(ikT);
                keybLabels.Add(ikU);
                keybLabels.Add(ikV);
                keybLabels.Add(ikW);
                keybLabels.Add(ikX);
                keybLabels.Add(ikY);
                keybLabels.Add(ikZ);

                inLabels.Add(linpA);
                inLabels.Add(linpB);
                inLabels.Add(linpC);
                inLabels.Add(linpD);
                inLabels.Add(linpE);
                inLabels.Add(linpF);
                inLabels.Add(linpG);
                inLabels.Add(linpH);
                inLabels.Add(linpI);
                inLabels.Add(linpJ);
                inLabels.Add(linpK);
                inLabels.Add(linpL);
                inLabels.Add(linpM);
                inLabels.Add(linpN);
                inLabels.Add(linpO);
                inLabels.Add(linpP);
                inLabels.Add(linpQ);
                inLabels.Add(linpR);
                inLabels.Add(linpS);
                inLabels.Add(linpT);
                inLabels.Add(linpU);
                inLabels.Add(linpV);
                inLabels.Add(linpW);
                inLabels.Add(linpX);
                inLabels.Add(linpY);
                inLabels.Add(linpZ);

                outLabels.Add(loutA);
                outLabels.Add(loutB);
                outLabels.Add(loutC);
                outLabels.Add(loutD);
                outLabels.Add(loutE);
                outLabels.Add(loutF);
                outLabels.Add(loutG);
                outLabels.Add(loutH);
                outLabels.Add(loutI);
                outLabels.Add(loutJ);
                outLabels.Add(loutK);
                outLabels.Add(loutL);
                outLabels.Add(loutM);
                outLabels.Add(loutN);
                outLabels.Add(loutO);
                outLabels.Add(loutP);
                outLabels.Add(loutQ);
                outLabels.Add(loutR);
                outLabels.Add(loutS);
                outLabels.Add(loutT);
                outLabels.Add(loutU);
                outLabels.Add(loutV);
                outLabels.Add(loutW);
                outLabels.Add(loutX);
                outLabels.Add(loutY);
                outLabels.Add(loutZ);

                lbdlist = new ListBox[0] ;
                // The machine is created and initDefault called before updateState, which reads
                // its settings and wiring to fill the labels and draw the wires.
                machine = new SD2(rand, cfs);
                machine.initDefault();
                
                // Alpha 150 makes recCom and recDR semi-transparent; the disc rectangles and the
                // menu get the same tint fully opaque.
                var gray = new SolidColorBrush(Color.FromArgb(150, 183, 187, 211));
                recCom.Fill = gray;
                recDR.Fill = gray;
                gray = new SolidColorBrush(Color.FromRgb(183, 187, 211));
                recD1.Fill = gray;
                recD2.Fill = gray;
                recD3.Fill = gray;
                recD4.Fill = gray;
                recD5.Fill = gray;

                MainMenu.Background = gray;
   
                foreach (ListBox lbd in this.lbdlist) {
                    for (int j = 0; j < 26; j++)
                    {
                        var lbi = new ListBoxItem();
                        lbi.Content = AlphabetMap.intToChar(j).ToString();
                        var padding = new Thickness(5, 4, 0, 0);
                        lbi.Padding = padding;
                        lbd.Items.Add(lbi);
                    }
                }
                // Fills the setting labels and draws the first set of wires before the splash
                // window is closed.
                updateState();

                sp.Close();

        }

        #endregion



        #region MOUSEEVENTS

        // state updating

        #region updateState()

        private void updateState()
        {
            
            // Copies the machine's current settings into the CSD_ labels and rebuilds the wires.
            // Anything that changes the machine must be followed by this call, or the display
            // shows stale wiring.
            CSD_CFA.Content =  machine.CommutationFillingAngles;
            CSD_RDA.Content = machine.RotorDiscAngles;
            CSD_DS.Content = machine.DiscSequence;
            CSD_CFS.Content = machine.CommutationFillingSet;
            CSD_COM.Content = machine.CommutatorSettings;
            WiresPaint(canMainWindow);
            int[] rotAngles = machine.rotateInfo();

        }
        #endregion

        /// <summary>
        /// Settings gets the same machine, rand and cfs. ShowDialog blocks until the dialog closes,
        /// so updateState afterwards shows whatever the dialog changed.
        /// </summary>
        private void MenuSettings_Click(object sender, RoutedEventArgs e)
        {
            Settings settingsView = new Settings(machine, rand, cfs);
            settingsView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            settingsView.Owner = Application.Current.MainWindow;

            settingsView.ShowDialog();
            updateState();
        }

        #region MenuCipherMode

        /// <summary>
        /// The three mode handlers keep exactly one mode item checked and set machine.Mode, which
        /// highlightWire reads to decide whether and how to trace a wire.
        /// </summary>
        private void MenuCipherModeE_Click(object sender, RoutedEventArgs e)
        {
            this.MenuCipherModeC.IsChecked = false;
            this.MenuCipherModeD.IsChecked = false;
            this.MenuCipherModeE.IsChecked = true;
            machine.Mode = CipherMode.Encryption;
            
        }

        /// <summary>
        /// In Decryption, highlightWire treats the typed letter as the output end of a wire.
        /// </summary>
        private void MenuCipherModeD_Click(object sender, RoutedEventArgs e)
        {
            this.MenuCipherModeC.IsChecked = false;
            this.MenuCipherModeE.IsChecked = false;
            this.MenuCipherModeD.IsChecked = true;
            machine.Mode = CipherMode.Decryption;
        }

        /// <summary>
        /// In Plain mode, highlightWire marks only the keyboard label and highlights no wire.
        /// </summary>
        private void MenuCipherModeC_Click(object sender, RoutedEventArgs e)
        {
            this.MenuCipherModeE.IsChecked = false;
            this.MenuCipherModeD.IsChecked = false;
            this.MenuCipherModeC.IsChecked = true;
            machine.Mode = CipherMode.Plain;
        }

        #endregion

        #endregion

        #region KEYEVENTS
        // Cable drawing
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // WiresPaint first removes the wires drawn during construction, so repainting here
            // does not duplicate them.
            WiresPaint(canMainWindow);
        }

        /// <summary>
        /// Rebuilds all 26 wires from the machine's current wiring. Old polylines are removed from
        /// the canvas and the stack is cleared. Each letter is then passed stage by stage through
        /// Commutator, SlotSequence[0..4] and DiscR, taking one row per stage.
        /// </summary>
        private void WiresPaint(Canvas canvas)
        {
            foreach (Polyline pl in wires)
            {
                if (canvas.Children.Contains(pl))
                    canvas.Children.Remove(pl);
            }
            wires.Clear();

            // Middle lines
            int car = 31;
            // X columns of the drawing. Each stage has an entry and an exit column: the wire runs
            // level between them at that stage's row, then slants to the next stage's row.
            int cr1r = 61;
            int cr1 = 131;
            int c1 = 181;
            int c12 = 251;
            int c23 = 301;
            int c3 = 371;
            int c34 = 421;
            int c4 = 491;
            int c45 = 541;
            int c5 = 611;
            int c5a = 661;
            int ca = 731;
            int cara = 781;
            int cf = 851;
            int fout = 876;


            for (int i = 0; i < 26; i++)
            {

                char c = AlphabetMap.intToChar(i);
                string[] seqAr = machine.DiscSequence.Split('-');

                // Rows are 15 units apart starting at 76, so letter index 0 sits at y 76 and index
                // 25 at 76 + 25*15 = 451.
                int y = 76 + (i * 15);

                int a1 = y;
                // Each stage maps the current letter, and the next row comes from its result, so
                // the wire's shape follows the composed mapping. If the commutator's output has
                // index 2, the wire slants to row 76 + 2*15 = 106 before the first slot disc.
                c = machine.Commutator.Result(c);

                int y1 = 76 + (AlphabetMap.charToInt(c) * 15);
                int a2 = y1;
                c = machine.SlotSequence[0].Result(c);

                int y2 = 76 + (AlphabetMap.charToInt(c) * 15);
                int a3 = y2;
                c = machine.SlotSequence[1].Result(c);

                int y3 = 76 + (AlphabetMap.charToInt(c) * 15);
                int a4 = y3;
                c = machine.SlotSequence[2].Result(c);

                int y4 = 76 + (AlphabetMap.charToInt(c) * 15);
                int a5 = y4;
                c = machine.SlotSequence[3].Result(c);

                int y5 = 76 + (AlphabetMap.charToInt(c) * 15);
                int ar1 = y5;
                c = machine.SlotSequence[4].Result(c);

                int ya = 76 + (AlphabetMap.charToInt(c) * 15);
                int ra = ya;
                c = machine.DiscR.Result(c);

                int yb = 76 + (AlphabetMap.charToInt(c) * 15);
                int rf = yb;
                

                Polyline pl = new Polyline();
                // The name is built from the final output letter, not the input; highlightWire
                // finds wires by stack position, not by name.
                pl.Name = "plWire" + c.ToString();
                pl.Points.Add(new Point(car, y));
                pl.Points.Add(new Point(cr1r, a1));
                pl.Points.Add(new Point(cr1, y1));
                pl.Points.Add(new Point(c1, a2));
                pl.Points.Add(new Point(c12, y2));
                pl.Points.Add(new Point(c23, a3));
                pl.Points.Add(new Point(c3, y3));
                pl.Points.Add(new Point(c34, a4));
                pl.Points.Add(new Point(c4, y4));
                pl.Points.Add(new Point(c45, a5));
                pl.Points.Add(new Point(c5, y5));
                pl.Points.Add(new Point(c5a, ar1));
                pl.Points.Add(new Point(ca, ya));
                pl.Points.Add(new Point(cara, ra));
                pl.Points.Add(new Point(cf, rf));
                // fout carries the last level run from x 851 on to x 876.
                pl.Points.Add(new Point(fout, yb));

                pl.Stroke = Brushes.Black;
                pl.StrokeThickness = 0.5;

                // highlightWire's 25 - index lookup depends on this A-to-Z push order.
                wires.Push(pl);
                canvas.Children.Add(pl);
            }
          


        }

        

        /// <summary>
        /// Marks the typed letter's keyboard label; in Encryption or Decryption it also thickens
        /// one wire and bolds that wire's input and output ends. In Encryption the wire is the
        /// typed letter's own and its output end is machine.result(c). In Decryption the typed
        /// letter is taken as the output end, and machine.image(c) picks both the wire and the
        /// input end.
        /// </summary>
        private void highlightWire(char c, SolidColorBrush scb) {
            
            keybLabels[AlphabetMap.charToInt(c)].Foreground = scb;
            keybLabels[AlphabetMap.charToInt(c)].FontWeight = FontWeights.Bold;
           
            if (machine.Mode == CipherMode.Plain) return;

            // Example: 'A' has index 0, so ElementAt(25) is the first-pushed polyline, the A wire.
            Polyline pline = wires.ElementAt(25 - AlphabetMap.charToInt(c));

            if (machine.Mode == CipherMode.Decryption)
            {
                pline = wires.ElementAt(25 - AlphabetMap.charToInt(machine.image(c)));
            }

            pline.Stroke = scb;
            pline.StrokeThickness = 2;

            // Computed before the Decryption swap below, which then overwrites it with the typed
            // letter.
            char output = machine.result(c);

            if (machine.Mode == CipherMode.Decryption) {
                output = c;
                c = machine.image(output);
            }

            

            // From here on, c is the wire's input end and output is its output end, in either
            // mode.
            inLabels[AlphabetMap.charToInt(c)].Foreground = scb;
            inLabels[AlphabetMap.charToInt(c)].FontWeight = FontWeights.Bold;

            inEllipse[AlphabetMap.charToInt(c)].Fill = scb;

            outLabels[AlphabetMap.charToInt(output)].Foreground = scb;
            outLabels[AlphabetMap.charToInt(output)].FontWeight = FontWeights.Bold;

            outEllipse[AlphabetMap.charToInt(output)].Fill = scb;

            

        }

        /// <summary>
        /// The counter is incremented before stepping, so the grouping tests count this letter: a
        /// space follows the 5th letter, and a space then a newline follow the 50th. resetKeyboard
        /// clears the last highlight, and updateState replaces all polylines, so any highlighting
        /// has to happen after this method returns.
        /// </summary>
        private void systemStep(char c) {
            machine.incCounter();
            tbOutput.Text += machine.step(c);

            if (machine.Counter % 5 == 0) tbOutput.Text += " ";
            if (machine.Counter % 50 == 0) tbOutput.Text += "\n";

            resetKeyboard();
            updateState();
        
        }

        /// <summary>
        /// Maps the pressed key to its upper-case letter and highlights it in one dark red brush;
        /// keys outside A–Z match no case and do nothing.
        /// </summary>
        private void highlightWireSwitch(KeyEventArgs e) {
            var scb = new SolidColorBrush(Color.FromRgb(135, 22, 22));
            switch (e.Key) {
                
                case Key.A: highlightWire('A', scb); break;
                case Key.B: highlightWire('B', scb); break;
                case Key.C: highlightWire('C', scb); break;
                case Key.D: highlightWire('D', scb); break;
                case Key.E: highlightWire('E', scb); break;
                case Key.F: highlightWire('F', scb); break;
                case Key.G: highlightWire('G', scb); break;
                case Key.H: highlightWire('H', scb); break;
                case Key.I: highlightWire('I', scb); break;
                case Key.J: highlightWire('J', scb); break;
                case Key.K: highlightWire('K', scb); break;
                case Key.L: highlightWire('L', scb); break;
                case Key.M: highlightWire('M', scb); break;
                case Key.N: highlightWire('N', scb); break;
                case Key.O: highlightWire('O', scb); break;
                case Key.P: highlightWire('P', scb); break;
                case Key.Q: highlightWire('Q', scb); break;
                case Key.R: highlightWire('R', scb); break;
                case Key.S: highlightWire('S', scb); break;
                case Key.T: highlightWire('T', scb); break;
                case Key.U: highlightWire('U', scb); break;
                case Key.V: highlightWire('V', scb); break;
                case Key.W: highlightWire('W', scb); break;
                case Key.X: highlightWire('X', scb); break;
                case Key.Y: highlightWire('Y', scb); break;
                case Key.Z: highlightWire('Z', scb); break;

              
            
            }
        
        }
        
        private void tbInput_KeyDown(object sender, KeyEventArgs e)
        {

            // Key.A to Key.Z are consecutive in the Key enum, so this range test admits only
            // letter keys. The enum member's name then gives the upper-case letter as its first
            // char.
            if (e.Key >= Key.A && e.Key <= Key.Z)
            {
                systemStep(e.Key.ToString()[0]);

             
             
                // Runs after systemStep, so the highlighted path reflects the machine's wiring
                // after this step.
                highlightWireSwitch(e);


            }
        }

        private void tbInput_KeyUp(object sender, KeyEventArgs e)
        {
            
        }

        /// <summary>
        /// Returns every label, ellipse and current wire to black, normal weight and 0.5 thickness,
        /// the same look WiresPaint gives new wires.
        /// </summary>
        private void resetKeyboard() {

            foreach (Label l in inLabels) {
                l.Foreground = Brushes.Black;
                l.FontWeight = FontWeights.Normal;
            }

            foreach (Label l in outLabels)
            {
                l.Foreground = Brushes.Black;
                l.FontWeight = FontWeights.Normal;
            }

            foreach (Label l in keybLabels)
            {
                l.Foreground = Brushes.Black;
                l.FontWeight = FontWeights.Normal;
            }

            foreach (Ellipse e in inEllipse)
            {
                e.Fill = Brushes.Black;
            }

            foreach (Ellipse e in outEllipse)
            {
                e.Fill = Brushes.Black;
            }
           

            foreach (Polyline pl in wires) {
                pl.Stroke = Brushes.Black;
                pl.StrokeThickness = 0.5;
            }
          


        }
        #endregion

        #region rectangle event handling

        private void rec_MouseEnter(object sender, MouseEventArgs e)
        {
            // Shared by several rectangles; the sender must be a Rectangle or the cast throws.
            // Stroke goes to 2.5 here and back to 1.5 on leave.
            Rectangle r = (Rectangle)sender;
            r.StrokeThickness = 2.5;

            this.Cursor = Cursors.Hand;
        }

        private void rec_MouseLeave(object sender, MouseEventArgs e)
        {
            Rectangle r = (Rectangle)sender;
            r.StrokeThickness = 1.5;
            this.Cursor = Cursors.Arrow;
        }
        #endregion

        private void MenuFileExit_Click(object sender, RoutedEventArgs e)
        {

            this.Close();
        }

        private void MenuFileSave_Click(object sender, RoutedEventArgs e)
        {

        }


        #region menuFileLoad
        /// <summary>
        /// Runs a whole text file through the machine. The user picks an input file, each line is
        /// upper-cased, only A–Z characters are fed to machine.step, and the joined output can be
        /// saved. Unlike typed input, this path does not call incCounter and adds no spaces or
        /// newlines. The machine stays stepped even if the save dialog is cancelled.
        /// </summary>
        private void MenuFileLoad_Click(object sender, RoutedEventArgs e)
        {

            OpenFileDialog loadDialog = new OpenFileDialog();

            loadDialog.DefaultExt = "txt";
            loadDialog.Filter = "Text File (*.txt)|*.txt";
            loadDialog.Title = "Load File for Processing";


            StreamReader reader;
            string result = "";
            string path = "";
            string line;


            if (loadDialog.ShowDialog() == true)
                path = loadDialog.FileName;

            // A cancelled dialog leaves path empty, so nothing is read and the machine is not
            // stepped.
            if (path == "") return;

            reader = new StreamReader(path);

            while (!reader.EndOfStream)
            {

                line = reader.ReadLine();
                // Upper-casing first lets lower-case letters through the A–Z filter below; digits,
                // spaces and punctuation are dropped. ToUpper uses the current culture, so a
                // character whose upper-case form falls outside A–Z is dropped too.
                line = line.ToUpper();


                foreach (char c in line)
                {

                    if ((c < 'A') || (c > 'Z')) { continue;  }

                    result += machine.step(c).ToString();
                    

                }

            }

            reader.Close();
            // Refreshes the labels and wires to the machine's state after the last letter.
            updateState();

            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.DefaultExt = "txt";
            saveDialog.Filter = "Text File (*.txt)|*.txt";
            saveDialog.Title = "Save result As";

            // The result is written only if a target file is chosen; otherwise it is discarded.
            if (saveDialog.ShowDialog() == true)
            {
                string p = saveDialog.FileName;
                StreamWriter writer = new StreamWriter(p);

                writer.Write(result);
                writer.Close();
            }
        }
        #endregion


        #region disc selection

        private void LD_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void LD_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void LD_MouseClick(object sender, MouseButtonEventArgs e)
        {


            // The sender must be a Label, since its Content text selects the disc.
            var label = (Label)sender;


            int discID;

            // Any text other than "DISC 1" to "DISC 4" yields disc 5.
            if (label.Content.ToString() == "DISC 1")
                discID = 1;
            else if (label.Content.ToString() == "DISC 2")
                discID = 2;
            else if (label.Content.ToString() == "DISC 3")
                discID = 3;
            else if (label.Content.ToString() == "DISC 4")
                discID = 4;
            else
                discID = 5;

            // SlotDetail opens modally over the main window with the shared machine and the chosen
            // disc number.
            SlotDetail SDW = new SlotDetail(machine, discID);
            SDW.Owner = Application.Current.MainWindow;
            SDW.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            SDW.ShowDialog();
        }

        #endregion

        private void MenuContents_Click(object sender, RoutedEventArgs e)
        {

            // Opens sd2.chm through the shell; the relative name is resolved against the process
            // working directory.
            System.Diagnostics.Process.Start("sd2.chm");

        }



    }

}
