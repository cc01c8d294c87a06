/*
 * Shows the SD2 machine's settings in a dialog and lets the user edit them: the commutator letter
 * mapping, the order of the five discs, each disc's angle and filling angle, which filling sits in
 * each of six slots, and pin states for Disc2 to Disc5. The constructor copies the machine's
 * current values into the controls. Edits stay in the controls and in cftempsetting until Confirm
 * checks them group by group and writes them into the shared machine object. Filling choice is
 * split between two handlers that share activeDisc: a radio button picks the slot, a list item
 * assigns a filling to it, and fillingPaint redraws that filling's wiring on a canvas. Load
 * replaces the machine's settings from a file and closes without applying the dialog; Save runs
 * Confirm first and then writes the machine to a file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using WpfApplication1.Properties;
using System.Collections;

namespace WpfApplication1.Windows
{
    /// <summary>
    /// Interaction logic for Settings.xaml
    /// </summary>
    public partial class Settings : Window
    {
        /// <summary>
        /// The machine being edited. It is changed in place: Confirm writes into it, and Load and
        /// Save pass it to SD2XML, so the caller sees every change through its own reference.
        /// </summary>
        private SD2 machine;
        /// <summary>
        /// Source of the random letters for RandomAngles_Click. It is the only method here that
        /// draws from it; the random commutator uses its own Permutation.
        /// </summary>
        private Random rand;
        /// <summary>
        /// Catalogue of available fillings. cfList is indexed by AlphabetMap.charToInt of a filling
        /// letter, both when the constructor reads each slot's FillingName and when a list item is
        /// clicked.
        /// </summary>
        private CommutationFillingSet cfs;
        /// <summary>
        /// Pending filling per slot: indices 0 to 4 are Disc1 to Disc5 and index 5 is DiscR. It
        /// starts as the machine's current fillings and reaches the machine only when Confirm
        /// rebuilds the slots.
        /// </summary>
        private CommutationFilling[] cftempsetting = new CommutationFilling[6];
        /// <summary>
        /// Slot index (0 to 5) that a list click in CDLB_Click assigns to. It is -1 only until the
        /// constructor's call to CFRB_Click sets it to 0.
        /// </summary>
        private int activeDisc = -1;
        /// <summary>
        /// Lines currently drawn by fillingPaint, kept so the next repaint can remove exactly those
        /// lines from the canvas before drawing new ones.
        /// </summary>
        private Stack<Line> comLines =  new Stack<Line>();

        /// <summary>
        /// Copies every current machine setting into the controls. It needs each slot's FillingName
        /// to map to a valid cfList index and DiscSequence to hold at least five numeric parts
        /// separated by '-', or the lookups and int.Parse calls throw.
        /// </summary>
        public Settings(SD2 machine, Random rand, CommutationFillingSet cfs)
        {
            this.machine = machine;
            this.rand = rand;
            this.cfs = cfs;
            // Each slot's filling letter is turned into a cfList index, so cftempsetting starts
            // with the same filling objects the machine uses. Editing later swaps entries in this
            // array, not in the machine.
            cftempsetting[0] = cfs.cfList[AlphabetMap.charToInt(machine.Disc1.FillingName)];
            cftempsetting[1] = cfs.cfList[AlphabetMap.charToInt(machine.Disc2.FillingName)];
            cftempsetting[2] = cfs.cfList[AlphabetMap.charToInt(machine.Disc3.FillingName)];
            cftempsetting[3] = cfs.cfList[AlphabetMap.charToInt(machine.Disc4.FillingName)];
            cftempsetting[4] = cfs.cfList[AlphabetMap.charToInt(machine.Disc5.FillingName)];
            cftempsetting[5] = cfs.cfList[AlphabetMap.charToInt(machine.DiscR.FillingName)];
            // The generated controls exist only after InitializeComponent, so every control access
            // below must come after it; the field assignments above touch no controls and can run
            // first.
            InitializeComponent();
            
            //commutation fillings
            CFCS1.Content = cftempsetting[0].Name;
            // The six labels show the pending filling names, and CDLB_Click refreshes all six
            // whenever a filling is reassigned.
            CFCS2.Content = cftempsetting[1].Name;
            CFCS3.Content = cftempsetting[2].Name;
            CFCS4.Content = cftempsetting[3].Name;
            CFCS5.Content = cftempsetting[4].Name;
            CFCSR.Content = cftempsetting[5].Name;

            //commutator settings
            CSTB_A.Text = machine.Commutator.Result('A').ToString();
            // Each box shows where the commutator sends its letter: box A gets Result('A'), and so
            // on for all 26 letters.
            CSTB_B.Text = machine.Commutator.Result('B').ToString();
            CSTB_C.Text = machine.Commutator.Result('C').ToString();
            CSTB_D.Text = machine.Commutator.Result('D').ToString();
            CSTB_E.Text = machine.Commutator.Result('E').ToString();
            CSTB_F.Text = machine.Commutator.Result('F').ToString();
            CSTB_G.Text = machine.Commutator.Result('G').ToString();
            CSTB_H.Text = machine.Commutator.Result('H').ToString();
            CSTB_I.Text = machine.Commutator.Result('I').ToString();
            CSTB_J.Text = machine.Commutator.Result('J').ToString();
            CSTB_K.Text = machine.Commutator.Result('K').ToString();
            CSTB_L.Text = machine.Commutator.Result('L').ToString();
            CSTB_M.Text = machine.Commutator.Result('M').ToString();
            CSTB_N.Text = machine.Commutator.Result('N').ToString();
            CSTB_O.Text = machine.Commutator.Result('O').ToString();
            CSTB_P.Text = machine.Commutator.Result('P').ToString();
            CSTB_Q.Text = machine.Commutator.Result('Q').ToString();
            CSTB_R.Text = machine.Commutator.Result('R').ToString();
            CSTB_S.Text = machine.Commutator.Result('S').ToString();
            CSTB_T.Text = machine.Commutator.Result('T').ToString();
            CSTB_U.Text = machine.Commutator.Result('U').ToString();
            CSTB_V.Text = machine.Commutator.Result('V').ToString();
            CSTB_W.Text = machine.Commutator.Result('W').ToString();
            CSTB_X.Text = machine.Commutator.Result('X').ToString();
            CSTB_Y.Text = machine.Commutator.Result('Y').ToString();
            CSTB_Z.Text = machine.Commutator.Result('Z').ToString();

            //rotor sequence settings
            string[] ds = machine.DiscSequence.Split('-');
            // The sequence is stored 1-based while the combo boxes are 0-based, so each part is
            // reduced by one; a stored "3-1-2-5-4" selects indices 2, 0, 1, 4 and 3.
            RSCB_S1.SelectedIndex = int.Parse(ds[0]) - 1;
            RSCB_S2.SelectedIndex = int.Parse(ds[1]) - 1;
            RSCB_S3.SelectedIndex = int.Parse(ds[2]) - 1;
            RSCB_S4.SelectedIndex = int.Parse(ds[3]) - 1;
            RSCB_S5.SelectedIndex = int.Parse(ds[4]) - 1;

            //rotor angle settings
            RSTBD1.Text = machine.Disc1.DiscPosition.ToString();
            // Disc positions are shown as their ToString text; the Confirm checks later read only
            // the first character of each box.
            RSTBD2.Text = machine.Disc2.DiscPosition.ToString();
            RSTBD3.Text = machine.Disc3.DiscPosition.ToString();
            RSTBD4.Text = machine.Disc4.DiscPosition.ToString();
            RSTBD5.Text = machine.Disc5.DiscPosition.ToString();

            //commutation fillings angle settings
            TBCFAD1.Text = machine.Disc1.FillingPosition.ToString();
            TBCFAD2.Text = machine.Disc2.FillingPosition.ToString();
            TBCFAD3.Text = machine.Disc3.FillingPosition.ToString();
            TBCFAD4.Text = machine.Disc4.FillingPosition.ToString();
            TBCFAD5.Text = machine.Disc5.FillingPosition.ToString();
            TBCFADR.Text = machine.DiscR.FillingPosition.ToString();


            // Acts as if the first radio button were clicked, which sets activeDisc to 0 and draws
            // Disc1's pending filling, so the canvas is filled and list clicks have a target from
            // the start. Passing null is fine because CFRB_Click never reads its event args.
            CFRB_Click(this.CFRB01, null);

            
            //disc2
            if (machine.Disc2.getPin('A')) SPCB1_A.SelectedIndex = 1; else SPCB1_A.SelectedIndex = 0;
            // The pin boxes are offset by one from the discs: SPCB1 belongs to Disc2, SPCB2 to
            // Disc3, SPCB3 to Disc4 and SPCB4 to Disc5. Disc1 and DiscR have no pin boxes. Index 1
            // stands for a set pin and index 0 for a clear one.
            if (machine.Disc2.getPin('B')) SPCB1_B.SelectedIndex = 1; else SPCB1_B.SelectedIndex = 0;
            if (machine.Disc2.getPin('C')) SPCB1_C.SelectedIndex = 1; else SPCB1_C.SelectedIndex = 0;
            if (machine.Disc2.getPin('D')) SPCB1_D.SelectedIndex = 1; else SPCB1_D.SelectedIndex = 0;
            if (machine.Disc2.getPin('E')) SPCB1_E.SelectedIndex = 1; else SPCB1_E.SelectedIndex = 0;
            if (machine.Disc2.getPin('F')) SPCB1_F.SelectedIndex = 1; else SPCB1_F.SelectedIndex = 0;
            if (machine.Disc2.getPin('G')) SPCB1_G.SelectedIndex = 1; else SPCB1_G.SelectedIndex = 0;
            if (machine.Disc2.getPin('H')) SPCB1_H.SelectedIndex = 1; else SPCB1_H.SelectedIndex = 0;
            if (machine.Disc2.getPin('I')) SPCB1_I.SelectedIndex = 1; else SPCB1_I.SelectedIndex = 0;
            if (machine.Disc2.getPin('J')) SPCB1_J.SelectedIndex = 1; else SPCB1_J.SelectedIndex = 0;
            if (machine.Disc2.getPin('K')) SPCB1_K.SelectedIndex = 1; else SPCB1_K.SelectedIndex = 0;
            if (machine.Disc2.getPin('L')) SPCB1_L.SelectedIndex = 1; else SPCB1_L.SelectedIndex = 0;
            if (machine.Disc2.getPin('M')) SPCB1_M.SelectedIndex = 1; else SPCB1_M.SelectedIndex = 0;
            if (machine.Disc2.getPin('N')) SPCB1_N.SelectedIndex = 1; else SPCB1_N.SelectedIndex = 0;
            if (machine.Disc2.getPin('O')) SPCB1_O.SelectedIndex = 1; else SPCB1_O.SelectedIndex = 0;
            if (machine.Disc2.getPin('P')) SPCB1_P.SelectedIndex = 1; else SPCB1_P.SelectedIndex = 0;
            if (machine.Disc2.getPin('Q')) SPCB1_Q.SelectedIndex = 1; else SPCB1_Q.SelectedIndex = 0;
            if (machine.Disc2.getPin('R')) SPCB1_R.SelectedIndex = 1; else SPCB1_R.SelectedIndex = 0;
            if (machine.Disc2.getPin('S')) SPCB1_S.SelectedIndex = 1; else SPCB1_S.SelectedIndex = 0;
            if (machine.Disc2.getPin('T')) SPCB1_T.SelectedIndex = 1; else SPCB1_T.SelectedIndex = 0;
            if (machine.Disc2.getPin('U')) SPCB1_U.SelectedIndex = 1; else SPCB1_U.SelectedIndex = 0;
            if (machine.Disc2.getPin('V')) SPCB1_V.SelectedIndex = 1; else SPCB1_V.SelectedIndex = 0;
            if (machine.Disc2.getPin('W')) SPCB1_W.SelectedIndex = 1; else SPCB1_W.SelectedIndex = 0;
            if (machine.Disc2.getPin('X')) SPCB1_X.SelectedIndex = 1; else SPCB1_X.SelectedIndex = 0;
            if (machine.Disc2.getPin('Y')) SPCB1_Y.SelectedIndex = 1; else SPCB1_Y.SelectedIndex = 0;
            if (machine.Disc2.getPin('Z')) SPCB1_Z.SelectedIndex = 1; else SPCB1_Z.SelectedIndex = 0;

            //disc3
            if (machine.Disc3.getPin('A')) SPCB2_A.SelectedIndex = 1; else SPCB2_A.SelectedIndex = 0;
            // Disc3's pins go into the SPCB2 boxes with the same 1-for-true, 0-for-false rule.
            if (machine.Disc3.getPin('B')) SPCB2_B.SelectedIndex = 1; else SPCB2_B.SelectedIndex = 0;
            if (machine.Disc3.getPin('C')) SPCB2_C.SelectedIndex = 1; else SPCB2_C.SelectedIndex = 0;
            if (machine.Disc3.getPin('D')) SPCB2_D.SelectedIndex = 1; else SPCB2_D.SelectedIndex = 0;
            if (machine.Disc3.getPin('E')) SPCB2_E.SelectedIndex = 1; else SPCB2_E.SelectedIndex = 0;
            if (machine.Disc3.getPin('F')) SPCB2_F.SelectedIndex = 1; else SPCB2_F.SelectedIndex = 0;
            if (machine.Disc3.getPin('G')) SPCB2_G.SelectedIndex = 1; else SPCB2_G.SelectedIndex = 0;
            if (machine.Disc3.getPin('H')) SPCB2_H.SelectedIndex = 1; else SPCB2_H.SelectedIndex = 0;
            if (machine.Disc3.getPin('I')) SPCB2_I.SelectedIndex = 1; else SPCB2_I.SelectedIndex = 0;
            if (machine.Disc3.getPin('J')) SPCB2_J.SelectedIndex = 1; else SPCB2_J.SelectedIndex = 0;
            if (machine.Disc3.getPin('K')) SPCB2_K.SelectedIndex = 1; else SPCB2_K.SelectedIndex = 0;
            if (machine.Disc3.getPin('L')) SPCB2_L.SelectedIndex = 1; else SPCB2_L.SelectedIndex = 0;
            if (machine.Disc3.getPin('M')) SPCB2_M.SelectedIndex = 1; else SPCB2_M.SelectedIndex = 0;
            if (machine.Disc3.getPin('N')) SPCB2_N.SelectedIndex = 1; else SPCB2_N.SelectedIndex = 0;
            if (machine.Disc3.getPin('O')) SPCB2_O.SelectedIndex = 1; else SPCB2_O.SelectedIndex = 0;
            if (machine.Disc3.getPin('P')) SPCB2_P.SelectedIndex = 1; else SPCB2_P.SelectedIndex = 0;
            if (machine.Disc3.getPin('Q')) SPCB2_Q.SelectedIndex = 1; else SPCB2_Q.SelectedIndex = 0;
            if (machine.Disc3.getPin('R')) SPCB2_R.SelectedIndex = 1; else SPCB2_R.SelectedIndex = 0;
            if (machine.Disc3.getPin('S')) SPCB2_S.SelectedIndex = 1; else SPCB2_S.SelectedIndex = 0;
            if (machine.Disc3.getPin('T')) SPCB2_T.SelectedIndex = 1; else SPCB2_T.SelectedIndex = 0;
            if (machine.Disc3.getPin('U')) SPCB2_U.SelectedIndex = 1; else SPCB2_U.SelectedIndex = 0;
            if (machine.Disc3.getPin('V')) SPCB2_V.SelectedIndex = 1; else SPCB2_V.SelectedIndex = 0;
            if (machine.Disc3.getPin('W')) SPCB2_W.SelectedIndex = 1; else SPCB2_W.SelectedIndex = 0;
            if (machine.Disc3.getPin('X')) SPCB2_X.SelectedIndex = 1; else SPCB2_X.SelectedIndex = 0;
            if (machine.Disc3.getPin('Y')) SPCB2_Y.SelectedIndex = 1; else SPCB2_Y.SelectedIndex = 0;
            if (machine.Disc3.getPin('Z')) SPCB2_Z.SelectedIndex = 1; else SPCB2_Z.SelectedIndex = 0;

            //disc4
            if (machine.Disc4.getPin('A')) SPCB3_A.SelectedIndex = 1; else SPCB3_A.SelectedIndex = 0;
            // Disc4's pins go into the SPCB3 boxes.
            if (machine.Disc4.getPin('B')) SPCB3_B.SelectedIndex = 1; else SPCB3_B.SelectedIndex = 0;
            if (machine.Disc4.getPin('C')) SPCB3_C.SelectedIndex = 1; else SPCB3_C.SelectedIndex = 0;
            if (machine.Disc4.getPin('D')) SPCB3_D.SelectedIndex = 1; else SPCB3_D.SelectedIndex = 0;
            if (machine.Disc4.getPin('E')) SPCB3_E.SelectedIndex = 1; else SPCB3_E.SelectedIndex = 0;
            if (machine.Disc4.getPin('F')) SPCB3_F.SelectedIndex = 1; else SPCB3_F.SelectedIndex = 0;
            if (machine.Disc4.getPin('G')) SPCB3_G.SelectedIndex = 1; else SPCB3_G.SelectedIndex = 0;
            if (machine.Disc4.getPin('H')) SPCB3_H.SelectedIndex = 1; else SPCB3_H.SelectedIndex = 0;
            if (machine.Disc4.getPin('I')) SPCB3_I.SelectedIndex = 1; else SPCB3_I.SelectedIndex = 0;
            if (machine.Disc4.getPin('J')) SPCB3_J.SelectedIndex = 1; else SPCB3_J.SelectedIndex = 0;
            if (machine.Disc4.getPin('K')) SPCB3_K.SelectedIndex = 1; else SPCB3_K.SelectedIndex = 0;
            if (machine.Disc4.getPin('L')) SPCB3_L.SelectedIndex = 1; else SPCB3_L.SelectedIndex = 0;
            if (machine.Disc4.getPin('M')) SPCB3_M.SelectedIndex = 1; else SPCB3_M.SelectedIndex = 0;
            if (machine.Disc4.getPin('N')) SPCB3_N.SelectedIndex = 1; else SPCB3_N.SelectedIndex = 0;
            if (machine.Disc4.getPin('O')) SPCB3_O.SelectedIndex = 1; else SPCB3_O.SelectedIndex = 0;
            if (machine.Disc4.getPin('P')) SPCB3_P.SelectedIndex = 1; else SPCB3_P.SelectedIndex = 0;
            if (machine.Disc4.getPin('Q')) SPCB3_Q.SelectedIndex = 1; else SPCB3_Q.SelectedIndex = 0;
            if (machine.Disc4.getPin('R')) SPCB3_R.SelectedIndex = 1; else SPCB3_R.SelectedIndex = 0;
            if (machine.Disc4.getPin('S')) SPCB3_S.SelectedIndex = 1; else SPCB3_S.SelectedIndex = 0;
            if (machine.Disc4.getPin('T')) SPCB3_T.SelectedIndex = 1; else SPCB3_T.SelectedIndex = 0;
            if (machine.Disc4.getPin('U')) SPCB3_U.SelectedIndex = 1; else SPCB3_U.SelectedIndex = 0;
            if (machine.Disc4.getPin('V')) SPCB3_V.SelectedIndex = 1; else SPCB3_V.SelectedIndex = 0;
            if (machine.Disc4.getPin('W')) SPCB3_W.SelectedIndex = 1; else SPCB3_W.SelectedIndex = 0;
            if (machine.Disc4.getPin('X')) SPCB3_X.SelectedIndex = 1; else SPCB3_X.SelectedIndex = 0;
            if (machine.Disc4.getPin('Y')) SPCB3_Y.SelectedIndex = 1; else SPCB3_Y.SelectedIndex = 0;
            if (machine.Disc4.getPin('Z')) SPCB3_Z.SelectedIndex = 1; else SPCB3_Z.SelectedIndex = 0;

            //disc5
            if (machine.Disc5.getPin('A')) SPCB4_A.SelectedIndex = 1; else SPCB4_A.SelectedIndex = 0;
            // Disc5's pins go into the SPCB4 boxes.
            if (machine.Disc5.getPin('B')) SPCB4_B.SelectedIndex = 1; else SPCB4_B.SelectedIndex = 0;
            if (machine.Disc5.getPin('C')) SPCB4_C.SelectedIndex = 1; else SPCB4_C.SelectedIndex = 0;
            if (machine.Disc5.getPin('D')) SPCB4_D.SelectedIndex = 1; else SPCB4_D.SelectedIndex = 0;
            if (machine.Disc5.getPin('E')) SPCB4_E.SelectedIndex = 1; else SPCB4_E.SelectedIndex = 0;
            if (machine.Disc5.getPin('F')) SPCB4_F.SelectedIndex = 1; else SPCB4_F.SelectedIndex = 0;
            if (machine.Disc5.getPin('G')) SPCB4_G.SelectedIndex = 1; else SPCB4_G.SelectedIndex = 0;
            if (machine.Disc5.getPin('H')) SPCB4_H.SelectedIndex = 1; else SPCB4_H.SelectedIndex = 0;
            if (machine.Disc5.getPin('I')) SPCB4_I.SelectedIndex = 1; else SPCB4_I.SelectedIndex = 0;
            if (machine.Disc5.getPin('J')) SPCB4_J.SelectedIndex = 1; else SPCB4_J.SelectedIndex = 0;
            if (machine.Disc5.getPin('K')) SPCB4_K.SelectedIndex = 1; else SPCB4_K.SelectedIndex = 0;
            if (machine.Disc5.getPin('L')) SPCB4_L.SelectedIndex = 1; else SPCB4_L.SelectedIndex = 0;
            if (machine.Disc5.getPin('M')) SPCB4_M.SelectedIndex = 1; else SPCB4_M.SelectedIndex = 0;
            if (machine.Disc5.getPin('N')) SPCB4_N.SelectedIndex = 1; else SPCB4_N.SelectedIndex = 0;
            if (machine.Disc5.getPin('O')) SPCB4_O.SelectedIndex = 1; else SPCB4_O.SelectedIndex = 0;
            if (machine.Disc5.getPin('P')) SPCB4_P.SelectedIndex = 1; else SPCB4_P.SelectedIndex = 0;
            if (machine.Disc5.getPin('Q')) SPCB4_Q.SelectedIndex = 1; else SPCB4_Q.SelectedIndex = 0;
            if (machine.Disc5.getPin('R')) SPCB4_R.SelectedIndex = 1; else SPCB4_R.SelectedIndex = 0;
            if (machine.Disc5.getPin('S')) SPCB4_S.SelectedIndex = 1; else SPCB4_S.SelectedIndex = 0;
            if (machine.Disc5.getPin('T')) SPCB4_T.SelectedIndex = 1; else SPCB4_T.SelectedIndex = 0;
            if (machine.Disc5.getPin('U')) SPCB4_U.SelectedIndex = 1; else SPCB4_U.SelectedIndex = 0;
            if (machine.Disc5.getPin('V')) SPCB4_V.SelectedIndex = 1; else SPCB4_V.SelectedIndex = 0;
            if (machine.Disc5.getPin('W')) SPCB4_W.SelectedIndex = 1; else SPCB4_W.SelectedIndex = 0;
            if (machine.Disc5.getPin('X')) SPCB4_X.SelectedIndex = 1; else SPCB4_X.SelectedIndex = 0;
            if (machine.Disc5.getPin('Y')) SPCB4_Y.SelectedIndex = 1; else SPCB4_Y.SelectedIndex = 0;
            if (machine.Disc5.getPin('Z')) SPCB4_Z.SelectedIndex = 1; else SPCB4_Z.SelectedIndex = 0;
        }

        /// <summary>
        /// No cleanup runs on close, so closing by any route leaves the machine as the last handler
        /// left it.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {

        }

        private void SB_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without touching the machine. Load also calls this to close after a file has
            // replaced the settings.
            this.Close();
        }

        /// <summary>
        /// Checks each group and writes it straight into the machine, in order. A group is written
        /// as soon as its check passes, except that both angle groups are checked before the slots
        /// are rebuilt. If a later group fails, the method returns with the earlier groups already
        /// applied, and the dialog stays open.
        /// </summary>
        private void SB_Confirm_Click(object sender, RoutedEventArgs e)
        {
            //exception handling
            if (!this.commutatorSettingOK())
            {
                MessageBox.Show("Current commutator setting is not allowed");
                return;
            }
            // Only the first character of each box is passed on, in A to Z order. The check above
            // has already made these 26 characters distinct letters from A to Z, so init receives
            // a full permutation.
            machine.Commutator.init(CSTB_A.Text[0], CSTB_B.Text[0],  CSTB_C.Text[0], CSTB_D.Text[0],  CSTB_E.Text[0], CSTB_F.Text[0], 
                CSTB_G.Text[0], CSTB_H.Text[0], CSTB_I.Text[0], CSTB_J.Text[0], CSTB_K.Text[0], CSTB_L.Text[0], CSTB_M.Text[0], 
                CSTB_N.Text[0], CSTB_O.Text[0], CSTB_P.Text[0], CSTB_Q.Text[0], CSTB_R.Text[0], CSTB_S.Text[0], CSTB_T.Text[0],  
                CSTB_U.Text[0],  CSTB_V.Text[0],  CSTB_W.Text[0],  CSTB_X.Text[0],  CSTB_Y.Text[0],  CSTB_Z.Text[0]);


            if (!this.rotorSequenceOK())
            {
                MessageBox.Show("Current rotor sequence settings is not allowed");
                return;
            }
            // Each 0-based combo index is raised by one and the five values are joined with ',';
            // for example, indices 2, 0, 1, 4, 3 give "3,1,2,5,4".
            machine.DiscSequence = (RSCB_S1.SelectedIndex + 1) + "," + (RSCB_S2.SelectedIndex + 1) + "," + (RSCB_S3.SelectedIndex + 1) + "," + (RSCB_S4.SelectedIndex + 1) + "," + (RSCB_S5.SelectedIndex + 1);

            // Both angle checks run before any slot is rebuilt, so a bad angle leaves the slots,
            // positions and pins untouched, although the commutator and sequence have already been
            // written.
            if (!this.rotorAngleSettingsOK())
            {
                MessageBox.Show("Current rotor angle settings is not allowed");
                return;
            } 
            if (!this.commutationFillingAngleSettingsOK())
            {
                MessageBox.Show("Current Commutation Fillings angles settings is not allowed");
                return;
            } 
            
            // Each slot is replaced by a new Slot wrapping a new Disc built from the pending
            // filling. Anything set on the old slot objects is lost, so positions and pins must be
            // written after these six lines and not before.
            machine.Disc1 = new Slot("Disc 1", new Disc(cftempsetting[0]));
            machine.Disc2 = new Slot("Disc 2", new Disc(cftempsetting[1]));
            machine.Disc3 = new Slot("Disc 3", new Disc(cftempsetting[2]));
            machine.Disc4 = new Slot("Disc 4", new Disc(cftempsetting[3]));
            machine.Disc5 = new Slot("Disc 5", new Disc(cftempsetting[4]));
            machine.DiscR = new Slot("Disc R", new Disc(cftempsetting[5]));


            // Text[0] is used here because the rotor angle check above has already guaranteed each
            // box is non-empty and starts with A to Z.
            machine.Disc1.DiscPosition = RSTBD1.Text[0];
            machine.Disc2.DiscPosition = RSTBD2.Text[0];
            machine.Disc3.DiscPosition = RSTBD3.Text[0];
            machine.Disc4.DiscPosition = RSTBD4.Text[0];
            machine.Disc5.DiscPosition = RSTBD5.Text[0];

            // Filling angles go to all six new slots, DiscR included, using the first character
            // that the filling angle check has already validated.
            machine.Disc1.FillingPosition = TBCFAD1.Text[0];
            machine.Disc2.FillingPosition = TBCFAD2.Text[0];
            machine.Disc3.FillingPosition = TBCFAD3.Text[0];
            machine.Disc4.FillingPosition = TBCFAD4.Text[0];
            machine.Disc5.FillingPosition = TBCFAD5.Text[0];
            machine.DiscR.FillingPosition = TBCFADR.Text[0];

            // Index 0 clears the pin and any other index sets it, including -1 when a box has
            // nothing selected. The SPCB1 boxes write Disc2, matching how the constructor filled
            // them.
            if (SPCB1_A.SelectedIndex == 0) machine.Disc2.setPin('A', false); else machine.Disc2.setPin('A', true);
            if (SPCB1_B.SelectedIndex == 0) machine.Disc2.setPin('B', false); else machine.Disc2.setPin('B', true);
            if (SPCB1_C.SelectedIndex == 0) machine.Disc2.setPin('C', false); else machine.Disc2.setPin('C', true);
            if (SPCB1_D.SelectedIndex == 0) machine.Disc2.setPin('D', false); else machine.Disc2.setPin('D', true);
            if (SPCB1_E.SelectedIndex == 0) machine.Disc2.setPin('E', false); else machine.Disc2.setPin('E', true);
            if (SPCB1_F.SelectedIndex == 0) machine.Disc2.setPin('F', false); else machine.Disc2.setPin('F', true);
            if (SPCB1_G.SelectedIndex == 0) machine.Disc2.setPin('G', false); else machine.Disc2.setPin('G', true);
            if (SPCB1_H.SelectedIndex == 0) machine.Disc2.setPin('H', false); else machine.Disc2.setPin('H', true);
            if (SPCB1_I.SelectedIndex == 0) machine.Disc2.setPin('I', false); else machine.Disc2.setPin('I', true);
            if (SPCB1_J.SelectedIndex == 0) machine.Disc2.setPin('J', false); else machine.Disc2.setPin('J', true);
            if (SPCB1_K.SelectedIndex == 0) machine.Disc2.setPin('K', false); else machine.Disc2.setPin('K', true);
            if (SPCB1_L.SelectedIndex == 0) machine.Disc2.setPin('L', false); else machine.Disc2.setPin('L', true);
            if (SPCB1_M.SelectedIndex == 0) machine.Disc2.setPin('M', false); else machine.Disc2.setPin('M', true);
            if (SPCB1_N.SelectedIndex == 0) machine.Disc2.setPin('N', false); else machine.Disc2.setPin('N', true);
            if (SPCB1_O.SelectedIndex == 0) machine.Disc2.setPin('O', false); else machine.Disc2.setPin('O', true);
            if (SPCB1_P.SelectedIndex == 0) machine.Disc2.setPin('P', false); else machine.Disc2.setPin('P', true);
            if (SPCB1_Q.SelectedIndex == 0) machine.Disc2.setPin('Q', false); else machine.Disc2.setPin('Q', true);
            if (SPCB1_R.SelectedIndex == 0) machine.Disc2.setPin('R', false); else machine.Disc2.setPin('R', true);
            if (SPCB1_S.SelectedIndex == 0) machine.Disc2.setPin('S', false); else machine.Disc2.setPin('S', true);
            if (SPCB1_T.SelectedIndex == 0) machine.Disc2.setPin('T', false); else machine.Disc2.setPin('T', true);
            if (SPCB1_U.SelectedIndex == 0) machine.Disc2.setPin('U', false); else machine.Disc2.setPin('U', true);
            if (SPCB1_V.SelectedIndex == 0) machine.Disc2.setPin('V', false); else machine.Disc2.setPin('V', true);
            if (SPCB1_W.SelectedIndex == 0) machine.Disc2.setPin('W', false); else machine.Disc2.setPin('W', true);
            if (SPCB1_X.SelectedIndex == 0) machine.Disc2.setPin('X', false); else machine.Disc2.setPin('X', true);
            if (SPCB1_Y.SelectedIndex == 0) machine.Disc2.setPin('Y', false); else machine.Disc2.setPin('Y', true);
            if (SPCB1_Z.SelectedIndex == 0) machine.Disc2.setPin('Z', false); else machine.Disc2.setPin('Z', true);
            // SPCB2 boxes write Disc3's pins.
            if (SPCB2_A.SelectedIndex == 0) machine.Disc3.setPin('A', false); else machine.Disc3.setPin('A', true);
            if (SPCB2_B.SelectedIndex == 0) machine.Disc3.setPin('B', false); else machine.Disc3.setPin('B', true);
            if (SPCB2_C.SelectedIndex == 0) machine.Disc3.setPin('C', false); else machine.Disc3.setPin('C', true);
            if (SPCB2_D.SelectedIndex == 0) machine.Disc3.setPin('D', false); else machine.Disc3.setPin('D', true);
            if (SPCB2_E.SelectedIndex == 0) machine.Disc3.setPin('E', false); else machine.Disc3.setPin('E', true);
            if (SPCB2_F.SelectedIndex == 0) machine.Disc3.setPin('F', false); else machine.Disc3.setPin('F', true);
            if (SPCB2_G.SelectedIndex == 0) machine.Disc3.setPin('G', false); else machine.Disc3.setPin('G', true);
            if (SPCB2_H.SelectedIndex == 0) machine.Disc3.setPin('H', false); else machine.Disc3.setPin('H', true);
            if (SPCB2_I.SelectedIndex == 0) machine.Disc3.setPin('I', false); else machine.Disc3.setPin('I', true);
            if (SPCB2_J.SelectedIndex == 0) machine.Disc3.setPin('J', false); else machine.Disc3.setPin('J', true);
            if (SPCB2_K.SelectedIndex == 0) machine.Disc3.setPin('K', false); else machine.Disc3.setPin('K', true);
            if (SPCB2_L.SelectedIndex == 0) machine.Disc3.setPin('L', false); else machine.Disc3.setPin('L', true);
            if (SPCB2_M.SelectedIndex == 0) machine.Disc3.setPin('M', false); else machine.Disc3.setPin('M', true);
            if (SPCB2_N.SelectedIndex == 0) machine.Disc3.setPin('N', false); else machine.Disc3.setPin('N', true);
            if (SPCB2_O.SelectedIndex == 0) machine.Disc3.setPin('O', false); else machine.Disc3.setPin('O', true);
            if (SPCB2_P.SelectedIndex == 0) machine.Disc3.setPin('P', false); else machine.Disc3.setPin('P', true);
            if (SPCB2_Q.SelectedIndex == 0) machine.Disc3.setPin('Q', false); else machine.Disc3.setPin('Q', true);
            if (SPCB2_R.SelectedIndex == 0) machine.Disc3.setPin('R', false); else machine.Disc3.setPin('R', true);
            if (SPCB2_S.SelectedIndex == 0) machine.Disc3.setPin('S', false); else machine.Disc3.setPin('S', true);
            if (SPCB2_T.SelectedIndex == 0) machine.Disc3.setPin('T', false); else machine.Disc3.setPin('T', true);
            if (SPCB2_U.SelectedIndex == 0) machine.Disc3.setPin('U', false); else machine.Disc3.setPin('U', true);
            if (SPCB2_V.SelectedIndex == 0) machine.Disc3.setPin('V', false); else machine.Disc3.setPin('V', true);
            if (SPCB2_W.SelectedIndex == 0) machine.Disc3.setPin('W', false); else machine.Disc3.setPin('W', true);
            if (SPCB2_X.SelectedIndex == 0) machine.Disc3.setPin('X', false); else machine.Disc3.setPin('X', true);
            if (SPCB2_Y.SelectedIndex == 0) machine.Disc3.setPin('Y', false); else machine.Disc3.setPin('Y', true);
            if (SPCB2_Z.SelectedIndex == 0) machine.Disc3.setPin('Z', false); else machine.Disc3.setPin('Z', true);
            // SPCB3 boxes write Disc4's pins.
            if (SPCB3_A.SelectedIndex == 0) machine.Disc4.setPin('A', false); else machine.Disc4.setPin('A', true);
            if (SPCB3_B.SelectedIndex == 0) machine.Disc4.setPin('B', false); else machine.Disc4.setPin('B', true);
            if (SPCB3_C.SelectedIndex == 0) machine.Disc4.setPin('C', false); else machine.Disc4.setPin('C', true);
            if (SPCB3_D.SelectedIndex == 0) machine.Disc4.setPin('D', false); else machine.Disc4.setPin('D', true);
            if (SPCB3_E.SelectedIndex == 0) machine.Disc4.setPin('E', false); else machine.Disc4.setPin('E', true);
            if (SPCB3_F.SelectedIndex == 0) machine.Disc4.setPin('F', false); else machine.Disc4.setPin('F', true);
            if (SPCB3_G.SelectedIndex == 0) machine.Disc4.setPin('G', false); else machine.Disc4.setPin('G', true);
            if (SPCB3_H.SelectedIndex == 0) machine.Disc4.setPin('H', false); else machine.Disc4.setPin('H', true);
            if (SPCB3_I.SelectedIndex == 0) machine.Disc4.setPin('I', false); else machine.Disc4.setPin('I', true);
            if (SPCB3_J.SelectedIndex == 0) machine.Disc4.setPin('J', false); else machine.Disc4.setPin('J', true);
            if (SPCB3_K.SelectedIndex == 0) machine.Disc4.setPin('K', false); else machine.Disc4.setPin('K', true);
            if (SPCB3_L.SelectedIndex == 0) machine.Disc4.setPin('L', false); else machine.Disc4.setPin('L', true);
            if (SPCB3_M.SelectedIndex == 0) machine.Disc4.setPin('M', false); else machine.Disc4.setPin('M', true);
            if (SPCB3_N.SelectedIndex == 0) machine.Disc4.setPin('N', false); else machine.Disc4.setPin('N', true);
            if (SPCB3_O.SelectedIndex == 0) machine.Disc4.setPin('O', false); else machine.Disc4.setPin('O', true);
            if (SPCB3_P.SelectedIndex == 0) machine.Disc4.setPin('P', false); else machine.Disc4.setPin('P', true);
            if (SPCB3_Q.SelectedIndex == 0) machine.Disc4.setPin('Q', false); else machine.Disc4.setPin('Q', true);
            if (SPCB3_R.SelectedIndex == 0) machine.Disc4.setPin('R', false); else machine.Disc4.setPin('R', true);
            if (SPCB3_S.SelectedIndex == 0) machine.Disc4.setPin('S', false); else machine.Disc4.setPin('S', true);
            if (SPCB3_T.SelectedIndex == 0) machine.Disc4.setPin('T', false); else machine.Disc4.setPin('T', true);
            if (SPCB3_U.SelectedIndex == 0) machine.Disc4.setPin('U', false); else machine.Disc4.setPin('U', true);
            if (SPCB3_V.SelectedIndex == 0) machine.Disc4.setPin('V', false); else machine.Disc4.setPin('V', true);
            if (SPCB3_W.SelectedIndex == 0) machine.Disc4.setPin('W', false); else machine.Disc4.setPin('W', true);
            if (SPCB3_X.SelectedIndex == 0) machine.Disc4.setPin('X', false); else machine.Disc4.setPin('X', true);
            if (SPCB3_Y.SelectedIndex == 0) machine.Disc4.setPin('Y', false); else machine.Disc4.setPin('Y', true);
            if (SPCB3_Z.SelectedIndex == 0) machine.Disc4.setPin('Z', false); else machine.Disc4.setPin('Z', true);
            // SPCB4 boxes write Disc5's pins.
            if (SPCB4_A.SelectedIndex == 0) machine.Disc5.setPin('A', false); else machine.Disc5.setPin('A', true);
            if (SPCB4_B.SelectedIndex == 0) machine.Disc5.setPin('B', false); else machine.Disc5.setPin('B', true);
            if (SPCB4_C.SelectedIndex == 0) machine.Disc5.setPin('C', false); else machine.Disc5.setPin('C', true);
            if (SPCB4_D.SelectedIndex == 0) machine.Disc5.setPin('D', false); else machine.Disc5.setPin('D', true);
            if (SPCB4_E.SelectedIndex == 0) machine.Disc5.setPin('E', false); else machine.Disc5.setPin('E', true);
            if (SPCB4_F.SelectedIndex == 0) machine.Disc5.setPin('F', false); else machine.Disc5.setPin('F', true);
            if (SPCB4_G.SelectedIndex == 0) machine.Disc5.setPin('G', false); else machine.Disc5.setPin('G', true);
            if (SPCB4_H.SelectedIndex == 0) machine.Disc5.setPin('H', false); else machine.Disc5.setPin('H', true);
            if (SPCB4_I.SelectedIndex == 0) machine.Disc5.setPin('I', false); else machine.Disc5.setPin('I', true);
            if (SPCB4_J.SelectedIndex == 0) machine.Disc5.setPin('J', false); else machine.Disc5.setPin('J', true);
            if (SPCB4_K.SelectedIndex == 0) machine.Disc5.setPin('K', false); else machine.Disc5.setPin('K', true);
            if (SPCB4_L.SelectedIndex == 0) machine.Disc5.setPin('L', false); else machine.Disc5.setPin('L', true);
            if (SPCB4_M.SelectedIndex == 0) machine.Disc5.setPin('M', false); else machine.Disc5.setPin('M', true);
            if (SPCB4_N.SelectedIndex == 0) machine.Disc5.setPin('N', false); else machine.Disc5.setPin('N', true);
            if (SPCB4_O.SelectedIndex == 0) machine.Disc5.setPin('O', false); else machine.Disc5.setPin('O', true);
            if (SPCB4_P.SelectedIndex == 0) machine.Disc5.setPin('P', false); else machine.Disc5.setPin('P', true);
            if (SPCB4_Q.SelectedIndex == 0) machine.Disc5.setPin('Q', false); else machine.Disc5.setPin('Q', true);
            if (SPCB4_R.SelectedIndex == 0) machine.Disc5.setPin('R', false); else machine.Disc5.setPin('R', true);
            if (SPCB4_S.SelectedIndex == 0) machine.Disc5.setPin('S', false); else machine.Disc5.setPin('S', true);
            if (SPCB4_T.SelectedIndex == 0) machine.Disc5.setPin('T', false); else machine.Disc5.setPin('T', true);
            if (SPCB4_U.SelectedIndex == 0) machine.Disc5.setPin('U', false); else machine.Disc5.setPin('U', true);
            if (SPCB4_V.SelectedIndex == 0) machine.Disc5.setPin('V', false); else machine.Disc5.setPin('V', true);
            if (SPCB4_W.SelectedIndex == 0) machine.Disc5.setPin('W', false); else machine.Disc5.setPin('W', true);
            if (SPCB4_X.SelectedIndex == 0) machine.Disc5.setPin('X', false); else machine.Disc5.setPin('X', true);
            if (SPCB4_Y.SelectedIndex == 0) machine.Disc5.setPin('Y', false); else machine.Disc5.setPin('Y', true);
            if (SPCB4_Z.SelectedIndex == 0) machine.Disc5.setPin('Z', false); else machine.Disc5.setPin('Z', true);


            // The window closes only when every group has passed and been written; each failed
            // check above returns early and leaves the dialog open.
            this.Close();
        }

        /// <summary>
        /// True only when each of the six filling angle boxes starts with a letter from A to Z.
        /// Only the first character is checked, and an empty box fails the check.
        /// </summary>
        private bool commutationFillingAngleSettingsOK()
        {
            // The length test must come first, because reading Text[0] from an empty box would
            // throw instead of returning false.
            if (new TextBox[] { TBCFAD1, TBCFAD2, TBCFAD3, TBCFAD4, TBCFAD5, TBCFADR }.Any(t => t.Text.Length == 0)) return false;
            if (isUpLetter(TBCFAD1.Text[0]) && isUpLetter(TBCFAD2.Text[0]) && isUpLetter(TBCFAD3.Text[0]) && isUpLetter(TBCFAD4.Text[0]) && isUpLetter(TBCFAD5.Text[0]) && isUpLetter(TBCFADR.Text[0]))
                return true;
            else return false;
        }

        /// <summary>
        /// True only when each of the five rotor angle boxes is non-empty and its first character
        /// is A to Z; any other characters in a box are ignored.
        /// </summary>
        private bool rotorAngleSettingsOK()
        {
            // The empty-box test comes first so that Text[0] below is never read from an empty
            // string.
            if (new TextBox[] { RSTBD1, RSTBD2, RSTBD3, RSTBD4, RSTBD5 }.Any(t => t.Text.Length == 0)) return false;
            if (isUpLetter(RSTBD1.Text[0]) && isUpLetter(RSTBD2.Text[0]) && isUpLetter(RSTBD3.Text[0]) && isUpLetter(RSTBD4.Text[0]) && isUpLetter(RSTBD5.Text[0]))
                return true;
            else return false;
        }

        /// <summary>
        /// Inclusive range test on the character code, so only capital letters pass; 'a' fails
        /// because its code is above 'Z', and '@' fails because its code is below 'A'.
        /// </summary>
        private bool isUpLetter(char l)
        {
            if (l < 'A' || l > 'Z') return false;
            else return true;
        }

        /// <summary>
        /// True when the five combo boxes select five different indices. Each selection marks its
        /// index; five marks with no gap can only mean all five differ. For 0, 1, 2, 3, 3, index 4
        /// stays unmarked and the result is false.
        /// </summary>
        private bool rotorSequenceOK()
        {
            bool[] tryrs = new bool[5];
            // Each SelectedIndex is used directly as an array index, so every box must have a
            // selection from 0 to 4 before this runs.
            tryrs[RSCB_S1.SelectedIndex] = true;
            tryrs[RSCB_S2.SelectedIndex] = true;
            tryrs[RSCB_S3.SelectedIndex] = true;
            tryrs[RSCB_S4.SelectedIndex] = true;
            tryrs[RSCB_S5.SelectedIndex] = true;
            for (int i = 0; i < 5; i++)
            {
                if (!tryrs[i]) return false;
            }
            return true;
        }

        /// <summary>
        /// The commutator must be a permutation of the alphabet. Each box's first character must be
        /// A to Z and must not appear in an earlier box, and an empty box fails. The first failure
        /// returns false at once.
        /// </summary>
        private bool commutatorSettingOK()
        {
            bool[] ltrs = new bool[26];
            // All boxes are tested for emptiness before any Text[0] is read below, so none of the
            // per-box checks can meet an empty string.
            if (new TextBox[] { CSTB_A, CSTB_B, CSTB_C, CSTB_D, CSTB_E, CSTB_F, CSTB_G, CSTB_H, CSTB_I, CSTB_J, CSTB_K, CSTB_L, CSTB_M,
                CSTB_N, CSTB_O, CSTB_P, CSTB_Q, CSTB_R, CSTB_S, CSTB_T, CSTB_U, CSTB_V, CSTB_W, CSTB_X, CSTB_Y, CSTB_Z }.Any(t => t.Text.Length == 0)) return false;
            for (int i = 0; i < 26; i++)
            {
                ltrs[i] = false;
            }
            // The range test comes before charToInt, so the lookup index is computed only for A to
            // Z. If box A holds 'B' and box B also holds 'B', box A marks the entry for 'B' and
            // box B finds it already marked, so the method returns false.
            if (CSTB_A.Text[0] < 'A' || CSTB_A.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_A.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_A.Text[0])] = true;

            // Each later box repeats the same steps against the marks left by all earlier boxes,
            // which is what catches a repeated letter.
            if (CSTB_B.Text[0] < 'A' || CSTB_B.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_B.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_B.Text[0])] = true;

            if (CSTB_C.Text[0] < 'A' || CSTB_C.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_C.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_C.Text[0])] = true;

            if (CSTB_D.Text[0] < 'A' || CSTB_D.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_D.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_D.Text[0])] = true;

            if (CSTB_E.Text[0] < 'A' || CSTB_E.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_E.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_E.Text[0])] = true;

            if (CSTB_F.Text[0] < 'A' || CSTB_F.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_F.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_F.Text[0])] = true;

            if (CSTB_G.Text[0] < 'A' || CSTB_G.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_G.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_G.Text[0])] = true;

            if (CSTB_H.Text[0] < 'A' || CSTB_H.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_H.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_H.Text[0])] = true;

            if (CSTB_I.Text[0] < 'A' || CSTB_I.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_I.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_I.Text[0])] = true;

            if (CSTB_J.Text[0] < 'A' || CSTB_J.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_J.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_J.Text[0])] = true;

            if (CSTB_K.Text[0] < 'A' || CSTB_K.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_K.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_K.Text[0])] = true;

            if (CSTB_L.Text[0] < 'A' || CSTB_L.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_L.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_L.Text[0])] = true;

            if (CSTB_M.Text[0] < 'A' || CSTB_M.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_M.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_M.Text[0])] = true;

            if (CSTB_N.Text[0] < 'A' || CSTB_N.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_N.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_N.Text[0])] = true;

            if (CSTB_O.Text[0] < 'A' || CSTB_O.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_O.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_O.Text[0])] = true;

            if (CSTB_P.Text[0] < 'A' || CSTB_P.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_P.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_P.Text[0])] = true;

            if (CSTB_Q.Text[0] < 'A' || CSTB_Q.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_Q.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_Q.Text[0])] = true;

            if (CSTB_R.Text[0] < 'A' || CSTB_R.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_R.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_R.Text[0])] = true;

            if (CSTB_S.Text[0] < 'A' || CSTB_S.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_S.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_S.Text[0])] = true;

            if (CSTB_T.Text[0] < 'A' || CSTB_T.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_T.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_T.Text[0])] = true;

            if (CSTB_U.Text[0] < 'A' || CSTB_U.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_U.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_U.Text[0])] = true;

            if (CSTB_V.Text[0] < 'A' || CSTB_V.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_V.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_V.Text[0])] = true;

            if (CSTB_W.Text[0] < 'A' || CSTB_W.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_W.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_W.Text[0])] = true;

            if (CSTB_X.Text[0] < 'A' || CSTB_X.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_X.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_X.Text[0])] = true;

            if (CSTB_Y.Text[0] < 'A' || CSTB_Y.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_Y.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_Y.Text[0])] = true;

            if (CSTB_Z.Text[0] < 'A' || CSTB_Z.Text[0] > 'Z') return false;
            else if (ltrs[AlphabetMap.charToInt(CSTB_Z.Text[0])]) return false;
            else ltrs[AlphabetMap.charToInt(CSTB_Z.Text[0])] = true;

            // Reaching this line means 26 boxes produced 26 distinct letters out of 26, so each
            // letter appears exactly once.
            return true;
        }

        /// <summary>
        /// Assigns the clicked filling to the slot chosen by the active radio button, then
        /// refreshes the labels and the drawing.
        /// </summary>
        private void CDLB_Click(object sender, RoutedEventArgs e)
        {
            // The sender must be a ListBoxItem whose Name contains a '0' followed by at least one
            // character.
            string s = ((ListBoxItem)sender).Name;
            // The letter after the first '0' picks the filling; for a name of the form prefix0Q,
            // Split('0')[1][0] is 'Q'. A name with no '0' would have no second part and the index
            // would throw.
            char column = s.Split('0')[1][0];
            int col = AlphabetMap.charToInt(column);
            // The chosen filling comes from the catalogue. Only the pending array changes here, so
            // the machine is untouched until Confirm.
            CommutationFilling cf = cfs.cfList[col];
            // Values 0 to 5 replace that slot's pending filling. Any other value, such as the
            // initial -1, matches no case and changes nothing.
            switch (activeDisc)
            {
                case 0: cftempsetting[0] = cf; break;
                case 1: cftempsetting[1] = cf; break;
                case 2: cftempsetting[2] = cf; break;
                case 3: cftempsetting[3] = cf; break;
                case 4: cftempsetting[4] = cf; break;
                case 5: cftempsetting[5] = cf; break;
            }
            // All six labels are rewritten, not just the one that changed, so they always match
            // cftempsetting.
            CFCS1.Content = cftempsetting[0].Name;
            CFCS2.Content = cftempsetting[1].Name;
            CFCS3.Content = cftempsetting[2].Name;
            CFCS4.Content = cftempsetting[3].Name;
            CFCS5.Content = cftempsetting[4].Name;
            CFCSR.Content = cftempsetting[5].Name;
            // The canvas shows the clicked filling, which is now the active slot's filling
            // whenever activeDisc is 0 to 5.
            fillingPaint(canCF, cf);
        }

        private void SB_Load_Click(object sender, RoutedEventArgs e)
        {
            // Only files with the sd2s extension are offered, and the extension is added when the
            // user types a name without one.
            Microsoft.Win32.OpenFileDialog op = new Microsoft.Win32.OpenFileDialog();
            op.DefaultExt = "sd2s";
            op.Filter = "SD2 Settings File (*.sd2s)|*.sd2s";
            op.Title = "Load SD2 Settings";
            // ShowDialog returns a nullable bool, so the comparison with true treats both cancel
            // (false) and no result (null) as nothing chosen.
            if (op.ShowDialog() == true)
            {
                // The file is loaded straight into the machine. The dialog then closes through the
                // Cancel handler rather than Confirm, so the stale values still in the controls do
                // not overwrite what was just loaded.
                SD2XML sd2xml = new SD2XML(this.machine);
                sd2xml.loadXml(op.FileName);
                SB_Cancel_Click(sender, e);
            }
        }

        private void SB_Save_Click(object sender, RoutedEventArgs e)
        {
            // Same sd2s filter and default extension as Load, so saved files can be reopened
            // there.
            Microsoft.Win32.SaveFileDialog sa = new Microsoft.Win32.SaveFileDialog();
            sa.DefaultExt = "sd2s";
            sa.Filter = "SD2 Settings File (*.sd2s)|*.sd2s";
            sa.Title = "Save SD2 Settings";
            if (sa.ShowDialog() == true)
            {
                string file = sa.FileName;
                // Only a name longer than one character goes ahead; a cancelled dialog never
                // reaches this test.
                if (file.Length > 1)
                {
                    // If Confirm closes the window, the save below still runs because this method
                    // continues after the handler returns. If a check fails, Confirm has shown its
                    // message and nothing is saved.
                    this.SB_Confirm_Click(sender, e);
                    // Confirm gives no result, so the same four checks are run again on the same
                    // controls. Any failure means Confirm stopped early, and nothing is written to
                    // the file.
                    if (!this.commutatorSettingOK() || !this.rotorSequenceOK() || !this.rotorAngleSettingsOK() || !this.commutationFillingAngleSettingsOK()) return;
                    // Saves the machine as Confirm left it, so the file matches the settings the
                    // dialog has just applied.
                    SD2XML sd2xml = new SD2XML(this.machine);
                    sd2xml.saveXml(file);
                }
            }
        }

        private void SaveSettings(string file)
        {
        }

        /// <summary>
        /// Makes the clicked radio button's slot the active one and draws that slot's pending
        /// filling. The constructor also calls it directly with CFRB01.
        /// </summary>
        private void CFRB_Click(object sender, RoutedEventArgs e)
        {
            string senderName = ((RadioButton)sender).Name;
            // Default shown if the sender's name matches no case below; in that case activeDisc
            // keeps its previous value.
            CommutationFilling cf = cfs.cfList[0];
            switch (senderName)
            {
                // Names ending 01 to 05 select Disc1 to Disc5 (indices 0 to 4), and CFRB0R selects
                // DiscR at index 5, matching the layout of cftempsetting.
                case "CFRB01":
                    cf = cftempsetting[0];
                    activeDisc = 0;
                    break;
                case "CFRB02":
                    cf = cftempsetting[1];
                    activeDisc = 1;
                    break;
                case "CFRB03":
                    cf = cftempsetting[2];
                    activeDisc = 2;
                    break;
                case "CFRB04":
                    cf = cftempsetting[3];
                    activeDisc = 3;
                    break;
                case "CFRB05":
                    cf = cftempsetting[4];
                    activeDisc = 4;
                    break;
                case "CFRB0R":
                    cf = cftempsetting[5];
                    activeDisc = 5;
                    break;
            }
            // The drawing shows the pending filling from cftempsetting, which can differ from what
            // the machine currently uses.
            fillingPaint(canCF, cf);
        }

        /// <summary>
        /// Draws a filling as 26 straight lines, one per letter, from the letter's row on the left
        /// to the row of the letter the filling maps it to on the right.
        /// </summary>
        private void fillingPaint(Canvas canvas, CommutationFilling cf)
        {
            // Only lines from the previous call are removed; anything else on the canvas stays.
            // The Contains test means a line already taken off the canvas is skipped instead of
            // being removed again.
            foreach (Line line in comLines)
            {
                if(canvas.Children.Contains(line))
                {
                    canvas.Children.Remove(line);
                }
            }
            // Clearing the stack after removal means it holds only the 26 lines that are about to
            // be drawn, so repeated repaints never build up.
            comLines.Clear();
            for (int i = 0; i < 26; i++)
            {
                char l = AlphabetMap.intToChar(i);
                // The filling's output letter for this input decides the right-hand end of the
                // line.
                char l_cminput =  cf.Result(l);
                Line newLine = new Line();

                // Rows are 14 units apart, starting at 92. Input row 0 sits at Y 92; if the output
                // letter's charToInt is 3, the right end sits at 92 + 14 × 3 = 134.
                newLine.Y1 = 92 + 14 * i;
                // Every line runs the same horizontal span, from X 135 to X 368, so only the Y
                // values carry the mapping.
                newLine.X1 = 135;
                newLine.X2 = 368;
                newLine.Y2 = 92 + 14 * AlphabetMap.charToInt(l_cminput);
                newLine.StrokeThickness = 0.5;
                newLine.Stroke = Brushes.Black;
                
                canvas.Children.Add(newLine);
                // The line is pushed so that the next call can find and remove it.
                comLines.Push(newLine);
            }
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes like Cancel, so nothing is applied to the machine.
            if (e.Key == Key.Escape) this.Close();
        }

        /// <summary>
        /// Fills the 26 commutator boxes with a random permutation. Only the boxes change; the
        /// machine is updated when Confirm is pressed.
        /// </summary>
        private void RandomCommutator_Click(object sender, RoutedEventArgs e)
        {
            Permutation permutation = new Permutation();
            permutation.initRandomPermutation();
            // The permutation's string must have at least 26 characters, because positions 0 to 25
            // are read and position i goes into the box for the i-th letter.
            string result = permutation.ToString();
            // Each box gets exactly one character, which is all commutatorSettingOK and Confirm
            // read.
            CSTB_A.Text = result[0].ToString();
            CSTB_B.Text = result[1].ToString();
            CSTB_C.Text = result[2].ToString();
            CSTB_D.Text = result[3].ToString();
            CSTB_E.Text = result[4].ToString();
            CSTB_F.Text = result[5].ToString();
            CSTB_G.Text = result[6].ToString();
            CSTB_H.Text = result[7].ToString();
            CSTB_I.Text = result[8].ToString();
            CSTB_J.Text = result[9].ToString();
            CSTB_K.Text = result[10].ToString();
            CSTB_L.Text = result[11].ToString();
            CSTB_M.Text = result[12].ToString();
            CSTB_N.Text = result[13].ToString();
            CSTB_O.Text = result[14].ToString();
            CSTB_P.Text = result[15].ToString();
            CSTB_Q.Text = result[16].ToString();
            CSTB_R.Text = result[17].ToString();
            CSTB_S.Text = result[18].ToString();
            CSTB_T.Text = result[19].ToString();
            CSTB_U.Text = result[20].ToString();
            CSTB_V.Text = result[21].ToString();
            CSTB_W.Text = result[22].ToString();
            CSTB_X.Text = result[23].ToString();
            CSTB_Y.Text = result[24].ToString();
            CSTB_Z.Text = result[25].ToString();
        }

        /// <summary>
        /// Fills the five rotor angles and six filling angles with random letters. rand.Next(26)
        /// returns 0 to 25, which are mapped through AlphabetMap.intToChar.
        /// </summary>
        private void RandomAngles_Click(object sender, RoutedEventArgs e)
        {
            // Each of the five rotor angle boxes gets its own draw, so the letters are independent
            // and may repeat.
            RSTBD1.Text = AlphabetMap.intToChar(rand.Next(26)).ToString();
            RSTBD2.Text = AlphabetMap.intToChar(rand.Next(26)).ToString();
            RSTBD3.Text = AlphabetMap.intToChar(rand.Next(26)).ToString();
            RSTBD4.Text = AlphabetMap.intToChar(rand.Next(26)).ToString();
            RSTBD5.Text = AlphabetMap.intToChar(rand.Next(26)).ToString();

            // The filling angle boxes cover all six slots, DiscR included. Like the rotor angles,
            // these values reach the machine only through Confirm.
            TBCFAD1.Text = AlphabetMap.intToChar(rand.Next(26)).ToString();
            TBCFAD2.Text = AlphabetMap.intToChar(rand.Next(26)).ToString();
            TBCFAD3.Text = AlphabetMap.intToChar(rand.Next(26)).ToString();
            TBCFAD4.Text = AlphabetMap.intToChar(rand.Next(26)).ToString();
            TBCFAD5.Text = AlphabetMap.intToChar(rand.Next(26)).ToString();
            TBCFADR.Text = AlphabetMap.intToChar(rand.Next(26)).ToString();
        }
    }
}
