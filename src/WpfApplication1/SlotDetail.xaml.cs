/*
 * Shows the letter layout of one slot of an SD2 machine, picked by a 1-based disc number. The
 * constructor reads the slot's disc and filling positions. It fills four columns of 26 labels with
 * letters and draws 26 horizontal lines on a canvas between columns 2 and 3. Column 1 counts up
 * from the disc position, column 2 shifts each of those letters back by the filling position, and
 * columns 4 and 3 copy columns 1 and 2. All label text and lines are set once, in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WpfApplication1
{
    /// <summary>
    /// Interaction logic for slotdetail.xaml
    /// </summary>
    public partial class SlotDetail : Window
    {
        /// <summary>
        /// Set from the constructor argument before any label work is done.
        /// </summary>
        private SD2 machine;

        /// <summary>
        /// discnr is 1-based: disc 1 reads SlotSequence[0], so a value outside 1 to the sequence
        /// length fails at the indexing step before the window is built.
        /// </summary>
        public SlotDetail(SD2 machine, int discnr)
            : base()
        {
            this.machine = machine;

            Slot slot = machine.SlotSequence[discnr - 1];
            // The disc position (dp) sets the first letter of column 1, and the filling position
            // (fp) sets the backward shift used for column 2 and the line rows.
            char dp = slot.DiscPosition;
            char fp = slot.FillingPosition;

            // Must run before any SDL_ or DD_Canvas access, because those named elements are
            // created by InitializeComponent and are null until then.
            InitializeComponent();

            // Row k of column 1 gets the letter whose index is charToInt(dp) + k. For example, if
            // dp maps to 3, row A shows index 3 and row Z asks for index 28. How indices past the
            // alphabet's end come back is left to AlphabetMap.intToChar.
            this.SDL_A1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp)).ToString();
            this.SDL_B1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 1).ToString();
            this.SDL_C1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 2).ToString();
            this.SDL_D1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 3).ToString();
            this.SDL_E1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 4).ToString();
            this.SDL_F1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 5).ToString();
            this.SDL_G1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 6).ToString();
            this.SDL_H1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 7).ToString();
            this.SDL_I1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 8).ToString();
            this.SDL_J1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 9).ToString();
            this.SDL_K1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 10).ToString();
            this.SDL_L1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 11).ToString();
            this.SDL_M1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 12).ToString();
            this.SDL_N1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 13).ToString();
            this.SDL_O1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 14).ToString();
            this.SDL_P1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 15).ToString();
            this.SDL_Q1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 16).ToString();
            this.SDL_R1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 17).ToString();
            this.SDL_S1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 18).ToString();
            this.SDL_T1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 19).ToString();
            this.SDL_U1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 20).ToString();
            this.SDL_V1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 21).ToString();
            this.SDL_W1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 22).ToString();
            this.SDL_X1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 23).ToString();
            this.SDL_Y1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 24).ToString();
            this.SDL_Z1.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(dp) + 25).ToString();

            // Column 4 repeats column 1 row for row, so the same letters appear on both outer
            // edges.
            SDL_A4.Content = SDL_A1.Content;
            SDL_B4.Content = SDL_B1.Content;
            SDL_C4.Content = SDL_C1.Content;
            SDL_D4.Content = SDL_D1.Content;
            SDL_E4.Content = SDL_E1.Content;
            SDL_F4.Content = SDL_F1.Content;
            SDL_G4.Content = SDL_G1.Content;
            SDL_H4.Content = SDL_H1.Content;
            SDL_I4.Content = SDL_I1.Content;
            SDL_J4.Content = SDL_J1.Content;
            SDL_K4.Content = SDL_K1.Content;
            SDL_L4.Content = SDL_L1.Content;
            SDL_M4.Content = SDL_M1.Content;
            SDL_N4.Content = SDL_N1.Content;
            SDL_O4.Content = SDL_O1.Content;
            SDL_P4.Content = SDL_P1.Content;
            SDL_Q4.Content = SDL_Q1.Content;
            SDL_R4.Content = SDL_R1.Content;
            SDL_S4.Content = SDL_S1.Content;
            SDL_T4.Content = SDL_T1.Content;
            SDL_U4.Content = SDL_U1.Content;
            SDL_V4.Content = SDL_V1.Content;
            SDL_W4.Content = SDL_W1.Content;
            SDL_X4.Content = SDL_X1.Content;
            SDL_Y4.Content = SDL_Y1.Content;
            SDL_Z4.Content = SDL_Z1.Content;
            
            // Each column-2 letter is read back from the column-1 label's text (its first
            // character), so column 1 must be filled first. The letter's index has charToInt(fp)
            // subtracted from it. For example, index 7 with fp at 3 gives 4, while index 1 with fp
            // at 3 gives -2. intToChar is then left to handle the negative value.
            this.SDL_A2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_A1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_B2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_B1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_C2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_C1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_D2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_D1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_E2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_E1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_F2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_F1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_G2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_G1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_H2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_H1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_I2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_I1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_J2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_J1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_K2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_K1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_L2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_L1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_M2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_M1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_N2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_N1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_O2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_O1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_P2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_P1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_Q2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_Q1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_R2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_R1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_S2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_S1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_T2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_T1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_U2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_U1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_V2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_V1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_W2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_W1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_X2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_X1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_Y2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_Y1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();
            this.SDL_Z2.Content = AlphabetMap.intToChar(AlphabetMap.charToInt(SDL_Z1.Content.ToString()[0]) - AlphabetMap.charToInt(fp)).ToString();

            // Column 3 repeats column 2 row for row, so each shifted letter is shown on both sides
            // of the line area.
            SDL_A3.Content = SDL_A2.Content;
            SDL_B3.Content = SDL_B2.Content;         
            SDL_C3.Content = SDL_C2.Content;          
            SDL_D3.Content = SDL_D2.Content;     
            SDL_E3.Content = SDL_E2.Content;         
            SDL_F3.Content = SDL_F2.Content;          
            SDL_G3.Content = SDL_G2.Content;
            SDL_H3.Content = SDL_H2.Content;
            SDL_I3.Content = SDL_I2.Content;
            SDL_J3.Content = SDL_J2.Content;
            SDL_K3.Content = SDL_K2.Content;
            SDL_L3.Content = SDL_L2.Content;
            SDL_M3.Content = SDL_M2.Content;
            SDL_N3.Content = SDL_N2.Content;
            SDL_O3.Content = SDL_O2.Content;
            SDL_P3.Content = SDL_P2.Content;
            SDL_Q3.Content = SDL_Q2.Content;
            SDL_R3.Content = SDL_R2.Content;    
            SDL_S3.Content = SDL_S2.Content;     
            SDL_T3.Content = SDL_T2.Content;          
            SDL_U3.Content = SDL_U2.Content;          
            SDL_V3.Content = SDL_V2.Content;
            SDL_W3.Content = SDL_W2.Content;         
            SDL_X3.Content = SDL_X2.Content;        
            SDL_Y3.Content = SDL_Y2.Content;        
            SDL_Z3.Content = SDL_Z2.Content;

            // Draws one line per iteration on DD_Canvas. Lines are added on top of whatever the
            // canvas already holds from the XAML.
            for (int i = 0; i < 26; ++i)
            {
                // ai and bi do not depend on i, so the offset ai - bi stays the same for the whole
                // loop.
                int ai = AlphabetMap.charToInt(dp);
                int bi = AlphabetMap.charToInt(fp);
                // The +26 keeps the sum non-negative before %, because C#'s % keeps the sign of
                // the left operand. This holds while both indices are 0–25. For example, with ai =
                // 2 and bi = 5, i = 0 gives (0 + 2 - 5 + 26) % 26 = 23, and i = 3 gives 0. Because
                // the offset is fixed, each value 0–25 comes up once as i runs through the loop.
                int cand = (i + ai - bi + 26) % 26;
                // 100 is just right of column 2 (Left 80), and 277 is just left of column 3 (Left
                // 285).
                int x1 = 100;
                // Rows are 15 units apart, starting at 62. With cand = 23 the line sits at y = 62
                // + 345 = 407. Both ends use the same y, so every line is horizontal.
                int y1 = 62 + cand * 15;
                int x2 = 277;
                int y2 = 62 + cand * 15;

                // The type is written out in full, giving the full name of the WPF shape
                // explicitly here even though System.Windows.Shapes is already imported.
                System.Windows.Shapes.Line line = new System.Windows.Shapes.Line();
                line.X1 = x1;
                line.X2 = x2;
                line.Y1 = y1;
                line.Y2 = y2;
                line.Stroke = System.Windows.Media.Brushes.Black;
                // The coordinates are relative to DD_Canvas, not to the window, so moving the
                // canvas in the layout moves all lines with it.
                DD_Canvas.Children.Add(line);
            }
        }

        /// <summary>
        /// Only this detail window is closed. The SD2 machine it was given is not changed here.
        /// </summary>
        private void SDBClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
