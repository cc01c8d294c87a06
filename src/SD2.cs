/*
 * Holds a rotor cipher machine: five rotor slots, a right disc (DiscR), a commutator, and
 * discSequence, which names the disc (1–5) placed at each of the five positions. initDefault,
 * initRandom, load or SD2XML's loading must fill the slots and sequence before any ciphering,
 * since SlotSequence and the cipher paths read them. result sends a letter through the commutator,
 * positions 0–4 and then DiscR; image walks the same parts in reverse. step and move apply one of
 * these per letter according to mode, then turn discs through the pin cascade in rotateDiscs. save
 * and load keep the settings in a line-based text file.
 */
using System;
using WpfApplication1;

public class SD2
{
    private Slot disc1;
    private Slot disc2;
    private Slot disc3;
    private Slot disc4;
    private Slot disc5;
    private Slot discr;
    private Commutator commutator;
    private CommutationFillingSet cfs;
    private System.Random rand;
    private CipherMode mode;
    /// <summary>
    /// discSequence[k] is the disc number (1–5) at position k; SlotSequence and the save format
    /// rely on it holding exactly five entries.
    /// </summary>
    private int[] discSequence;
    /// <summary>
    /// No cipher method here reads or changes counter; only incCounter raises it.
    /// </summary>
    private int counter = 0;

    public SD2(System.Random rand, CommutationFillingSet cfs)
    {
        this.rand = rand;
        this.cfs = cfs;
    }

    public Slot[] SlotSequence
    {
        get
        {
            // Each access builds a fresh array mapping positions to slots: with sequence
            // 3,1,4,5,2, position 0 gets disc3 and position 1 gets disc1. A number outside 1–5
            // leaves that entry null.
            Slot[] ret = new Slot[5];
            for (int i = 0; i < 5; i++)
            {
                switch (discSequence[i])
                {
                    case 1: ret[i] = disc1; break;
                    case 2: ret[i] = disc2; break;
                    case 3: ret[i] = disc3; break;
                    case 4: ret[i] = disc4; break;
                    case 5: ret[i] = disc5; break;
                }
            }
            return ret;
        }
    }

    public Slot Disc1
    {
        get { return disc1; }
        set { disc1 = value; }
    }

    public Slot Disc2
    {
        get { return disc2; }
        set { disc2 = value; }
    }

    public Slot Disc3
    {
        get { return disc3; }
        set { disc3 = value; }
    }

    public Slot Disc4
    {
        get { return disc4; }
        set { disc4 = value; }
    }

    public Slot Disc5
    {
        get { return disc5; }
        set { disc5 = value; }
    }

    public Slot DiscR
    {
        get { return discr; }
        set { discr = value; }
    }


    public int[] rotateInfo()
    {
        // Counts how many steps each position would get, following the same cascade as rotateDiscs
        // but reading each pin at the current disc positions without turning anything. Position 0
        // gets 2 when no pin stops the cascade.
        int[] ret = new int[5];
        ret[2]++;
        ret[0]++;
        if (SlotSequence[2].IsActivePin) return ret;
        ret[3]++;
        if (SlotSequence[3].IsActivePin) return ret;
        ret[4]++;
        if (SlotSequence[4].IsActivePin) return ret;
        ret[1]++;
        if (SlotSequence[1].IsActivePin) return ret;
        ret[0]++;
        return ret;
    }

    private void rotateDiscs()
    {
        // Positions 2 and 0 turn on every letter. After each further turn the just-turned disc's
        // pin is tested: if set, the cascade stops; otherwise the next disc in the order 3, 4, 1
        // turns, and if none stops it, position 0 turns a second time. Example: position 2's pin
        // clear and position 3's set means positions 0, 2 and 3 each turn once.
        SlotSequence[2].rotateDisc(1);
        SlotSequence[0].rotateDisc(1);
        // The pin is tested after its disc has turned, so it is read at the new position.
        if (SlotSequence[2].IsActivePin) return;
        SlotSequence[3].rotateDisc(1);
        if (SlotSequence[3].IsActivePin) return;
        SlotSequence[4].rotateDisc(1);
        if (SlotSequence[4].IsActivePin) return;
        SlotSequence[1].rotateDisc(1);
        if (SlotSequence[1].IsActivePin) return;
        SlotSequence[0].rotateDisc(1);
    }

    public string DiscSequence
    {
        get
        {
            // The getter joins with dashes, e.g. "3-1-4-5-2", which SD2XML splits on '-'; the
            // setter below takes commas instead.
            if (discSequence.Length != 5) return "";
            string s = "";
            s += discSequence[0].ToString() + "-";
            s += discSequence[1].ToString() + "-";
            s += discSequence[2].ToString() + "-";
            s += discSequence[3].ToString() + "-";
            s += discSequence[4].ToString();
            return s;
        }
        set
        {
            // Input must be five comma-separated integers such as "3,1,4,5,2"; any other count
            // returns without changing the sequence, and a non-number makes int.Parse throw.
            // Values are not checked against 1–5 or for repeats.
            string[] sp = value.Split(',');
            if (sp.Length != 5) return;

            discSequence = new int[5];
            discSequence[0] = int.Parse(sp[0]);
            discSequence[1] = int.Parse(sp[1]);
            discSequence[2] = int.Parse(sp[2]);
            discSequence[3] = int.Parse(sp[3]);
            discSequence[4] = int.Parse(sp[4]);
        }
    }

    public CipherMode Mode
    {
        get { return mode; }
        set { mode = value; }
    }

    public int Counter
    {
        get { return counter; }
    }

    public Commutator Commutator
    {
        get
        {
            return this.commutator;
        }
    }

    public void incCounter()
    {
        counter++;
    }

    public string move(string s)
    {
        // Plain returns the text untouched; the cipher modes pass every character through step, so
        // discs turn once per character, whatever it is.
        switch (mode)
        {
            case CipherMode.Plain:
                return s;
            case CipherMode.Encryption:
            case CipherMode.Decryption:
                string ret = "";
                foreach(char each in s) {
                    ret += step(each).ToString();
                }
                return ret;
            default: return s;
        }
    }

    public char step(char character)
    {
        // Both cipher modes transform first and turn discs afterwards, so a decrypting machine
        // started from the same settings goes through the same disc states, letter by letter, as
        // the encrypting one.
        switch (mode)
        {
            case CipherMode.Plain:
                return character;
            case CipherMode.Encryption:
                character = result(character);
                rotateDiscs();
                break;
            case CipherMode.Decryption:
                character = image(character);
                rotateDiscs();
                break;
        }
        return character;
    }

    public char result(char character)
    {
        //commutator
        char tmp = Commutator.Result(character);
        // Positions 0 to 4 follow SlotSequence, not disc numbers; image visits the same parts in
        // reverse order.
        tmp = SlotSequence[0].Result(tmp);
        tmp = SlotSequence[1].Result(tmp);
        tmp = SlotSequence[2].Result(tmp);
        tmp = SlotSequence[3].Result(tmp);
        tmp = SlotSequence[4].Result(tmp);
        tmp = DiscR.Result(tmp);
        return tmp;
    }

    public char image(char character)
    {
        char tmp = DiscR.Image(character);
        tmp = SlotSequence[4].Image(tmp);
        tmp = SlotSequence[3].Image(tmp);
        tmp = SlotSequence[2].Image(tmp);
        tmp = SlotSequence[1].Image(tmp);
        tmp = SlotSequence[0].Image(tmp);
        tmp = commutator.Image(tmp);
        return tmp;
    }

    public string CommutationFillingAngles
    {
        get
        {
            // Six filling positions in disc-number order with DiscR last, e.g. "A-A-A-A-A-A" after
            // initDefault.
            string s = "";
            s += this.Disc1.FillingPosition.ToString() + "-";
            s += this.Disc2.FillingPosition.ToString() + "-";
            s += this.Disc3.FillingPosition.ToString() + "-";
            s += this.Disc4.FillingPosition.ToString() + "-";
            s += this.Disc5.FillingPosition.ToString() + "-";
            s += this.DiscR.FillingPosition.ToString();
            return s;
        }
    }

    public string RotorDiscAngles
    {
        get
        {
            // Five rotor positions in disc-number order, not sequence order; DiscR is left out.
            string s = "";
            s += this.Disc1.DiscPosition.ToString() + "-";
            s += this.Disc2.DiscPosition.ToString() + "-";
            s += this.Disc3.DiscPosition.ToString() + "-";
            s += this.Disc4.DiscPosition.ToString() + "-";
            s += this.Disc5.DiscPosition.ToString();
            return s;
        }
    }

    public string CommutationFillingSet
    {
        get
        {
            // Each filling name, DiscR's included, is followed by a dash.
            string s = "";

            s = s + Disc1.FillingName + "-";
            s = s + Disc2.FillingName + "-";
            s = s + Disc3.FillingName + "-";
            s = s + Disc4.FillingName + "-";
            s = s + Disc5.FillingName + "-";
            s = s + DiscR.FillingName + "-";
            return s;
        }
    }

    public string CommutatorSettings
    {
        get
        {
            return commutator.Settings;
        }
    }

    private void initRandomDiscSequence()
    {
        discSequence = new int[5];
        bool[] used = { false, false, false, false, false };
        int i = 0;
        int x;
        // Draws 0–4 and retries any index already used, so the result is a permutation of 1–5; the
        // loop ends once all five are chosen, with later picks needing more retries on average.
        while (i < 5)
        {
            x = rand.Next() % 5;
            if (used[x]) continue;
            used[x] = true;
            discSequence[i] = x + 1;
            i++;
        }

    }

    public void initDefault()
    {
        // Identity sequence: disc k sits at position k−1.
        this.discSequence = new int[5] { 1, 2, 3, 4, 5 };
        this.mode = CipherMode.Plain;

        //Disc 1
        Disc dd1 = new Disc(cfs.cfList[2]);
        // Fillings come from cfs.cfList by index, 2 through 7 for Disc1 to DiscR, so the set must
        // hold at least eight.
        this.disc1 = new Slot("Disc1", dd1);
        this.disc1.FillingPosition = 'A';
        this.disc1.DiscPosition = 'A';
        // Arguments give pins A through Z in order; Disc1 has none set.
        dd1.setPins(false, false, false, false, false, false, false, false, false, false,
                false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false);
        //Disc 2
        Disc dd2 = new Disc(cfs.cfList[3]);
        this.disc2 = new Slot("Disc2", dd2);
        this.disc2.FillingPosition = 'A';
        this.disc2.DiscPosition = 'A';
        dd2.setPins(false, true, false, true, false, false, false, true, false, false,
                 false, false, false, false, false, false, false, false, false, true, false, false, false, false, true, false);
        //Disc 3
        Disc dd3 = new Disc(cfs.cfList[4]);
        this.disc3 = new Slot("Disc3", dd3);
        this.disc3.FillingPosition = 'A';
        this.disc3.DiscPosition = 'A';
        dd3.setPins(false, false, false, false, false, false, false, false, false, false,
                 false, false, false, true, false, false, false, false, true, true, false, false, false, false, false, false);
        //Disc 4
        Disc dd4 = new Disc(cfs.cfList[5]);
        this.disc4 = new Slot("Disc4", dd4);
        this.disc4.FillingPosition = 'A';
        this.disc4.DiscPosition = 'A';
        dd4.setPins(false, false, false, false, false, false, false, true, false, false,
                false, false, true, false, false, false, false, false, false, false, false, false, false, true, false, false);
        //Disc 5
        Disc dd5 = new Disc(cfs.cfList[6]);
        this.disc5 = new Slot("Disc5", dd5);
        this.disc5.FillingPosition = 'A';
        this.disc5.DiscPosition = 'A';
        dd5.setPins(true, true, false, false, false, false, false, false, false, false, 
            false, false, false, true, true, false, false, false, false, true, false, false, false, false, false, true);
        //DiscR
        Disc ddr = new Disc(cfs.cfList[7]);
        this.discr = new Slot("DiscR", ddr);
        this.discr.FillingPosition = 'A';
        // DiscR gets no setPins call, so its pins stay at their all-false default.
        this.discr.DiscPosition = 'A';

        this.commutator = new Commutator();
        // The 26 arguments are taken as the images of A through Z in turn, the same order
        // loadCommutatorInfo in SD2XML uses when it rebuilds the commutator.
        this.commutator.init('S','T','L','A','O','K','F',
                'X','E','C','J','Q','G','D','H','V','B','M',
                'W','Y','U','R','P','Z','I','N');
    }

    public void initRandom()
    {
        // Replaces the commutator, the sequence and all six slots with random ones; this method
        // sets no mode, pins or positions.
        commutator = new Commutator();
        commutator.initRandomPermutation();
        initRandomDiscSequence();
        CommutationFilling cf;

        //randomize disc 1
        cf = new CommutationFilling('0');
        // Each slot gets a new randomized filling built here rather than one taken from cfs.
        cf.initRandom();
        Disc d = new Disc(cf);
        this.disc1 = new Slot("Rotor Disc 1", d);

        //randomize disc 2
        cf = new CommutationFilling('0');
        cf.initRandom();
        d = new Disc(cf);
        this.disc2 = new Slot("Rotor Disc 2", d);

        //randomize disc 3
        cf = new CommutationFilling('0');
        cf.initRandom();
        d = new Disc(cf);
        this.disc3 = new Slot("Rotor Disc 3", d);

        //randomize disc 4
        cf = new CommutationFilling('0');
        cf.initRandom();
        d = new Disc(cf);
        this.disc4 = new Slot("Rotor Disc 4", d);

        //randomize disc 5
        cf = new CommutationFilling('0');
        cf.initRandom();
        d = new Disc(cf);
        this.disc5 = new Slot("Rotor Disc 5", d);

        //randomize disc R
        cf = new CommutationFilling('0');
        cf.initRandom();
        d = new Disc(cf);
        this.discr = new Slot("Right Static Disc", d);
    }

    public void save(string file)
    {
        using System.IO.TextWriter tw = new System.IO.StreamWriter(file);
        tw.Write("ROTORS:");
        // Written comma-separated, the form the DiscSequence setter accepts on load.
        tw.Write(this.discSequence[0] + "," + this.discSequence[1] + "," + this.discSequence[2] + "," + this.discSequence[3] + "," + this.discSequence[4]);
        tw.WriteLine();

        tw.Write("FILLINGS:");
        // Load uses only the first character of each name, as an index into cfs.cfList ('C' gives
        // 2).
        tw.Write(this.Disc1.FillingName.ToString() + ",");
        tw.Write(this.Disc2.FillingName.ToString() + ",");
        tw.Write(this.Disc3.FillingName.ToString() + ",");
        tw.Write(this.Disc4.FillingName.ToString() + ",");
        tw.Write(this.Disc5.FillingName.ToString() + ",");
        tw.Write(this.DiscR.FillingName.ToString());
        tw.WriteLine();

        tw.Write("FILLINGPOSITION:");
        // One character per value with a comma between, so load picks them at indexes 0, 2, 4 and
        // so on up to 10.
        tw.Write(this.Disc1.FillingPosition.ToString() + ",");
        tw.Write(this.Disc2.FillingPosition.ToString() + ",");
        tw.Write(this.Disc3.FillingPosition.ToString() + ",");
        tw.Write(this.Disc4.FillingPosition.ToString() + ",");
        tw.Write(this.Disc5.FillingPosition.ToString() + ",");
        tw.Write(this.DiscR.FillingPosition.ToString());
        tw.WriteLine();

        tw.Write("ROTORPOSITION:");
        tw.Write(this.Disc1.DiscPosition.ToString() + ",");
        tw.Write(this.Disc2.DiscPosition.ToString() + ",");
        tw.Write(this.Disc3.DiscPosition.ToString() + ",");
        tw.Write(this.Disc4.DiscPosition.ToString() + ",");
        tw.Write(this.Disc5.DiscPosition.ToString());
        tw.WriteLine();

        // Pins are saved per disc number, not per position; DiscR's pins are not written.
        tw.Write("PINS1:");
        tw.WriteLine(prepareSavePins(1));
        tw.Write("PINS2:");
        tw.WriteLine(prepareSavePins(2));
        tw.Write("PINS3:");
        tw.WriteLine(prepareSavePins(3));
        tw.Write("PINS4:");
        tw.WriteLine(prepareSavePins(4));
        tw.Write("PINS5:");
        tw.WriteLine(prepareSavePins(5));

        tw.Write("MODE:");
        // Mode letters: S for Encryption, D for Decryption, C for anything else, matched by load.
        if (this.Mode == CipherMode.Encryption) tw.Write("S");
        else if (this.Mode == CipherMode.Decryption) tw.Write("D");
        else tw.Write("C");
        tw.WriteLine();
    }

    private string prepareSavePins(int disc)
    {
        Slot s;
        // Any number other than 1–4 selects Disc5.
        if(disc==1) s=this.Disc1;
        else if(disc==2) s=this.Disc2;
        else if(disc==3) s=this.Disc3;
        else if(disc==4) s=this.Disc4;
        else s=this.Disc5;
        string ret = "";
        // Writes 26 digits for A–Z with a comma after only the first 25, e.g. "0,1,0,…,0"; load
        // reads digit i at index 2·i.
        for (int i = 0; i < 25; i++)
        {
            if (s.getPin(AlphabetMap.intToChar(i))) ret += "1,";
            else ret += "0,";
        }
        if (s.getPin(AlphabetMap.intToChar(25))) ret += "1";
        else ret += "0";
        return ret;
    }

    public void load(string file)
    {
        using System.IO.TextReader tr = new System.IO.StreamReader(file);
        //ROTORS
        string sTmp = tr.ReadLine();
        // Each line's value is the text after its ':' prefix; lines must arrive in the order save
        // writes them, since no prefix is checked.
        this.DiscSequence = sTmp.Split(':')[1];
        //FILLINGS
        sTmp = tr.ReadLine();
        sTmp = sTmp.Split(':')[1];
        string[] sFillings = sTmp.Split(',');
        // A name's first letter picks the filling by alphabet index, so 'C' selects cfs.cfList[2].
        this.Disc1 = new Slot("Disc1", new Disc(cfs.cfList[AlphabetMap.charToInt(sFillings[0][0])]));
        this.Disc2 = new Slot("Disc2", new Disc(cfs.cfList[AlphabetMap.charToInt(sFillings[1][0])]));
        this.Disc3 = new Slot("Disc3", new Disc(cfs.cfList[AlphabetMap.charToInt(sFillings[2][0])]));
        this.Disc4 = new Slot("Disc4", new Disc(cfs.cfList[AlphabetMap.charToInt(sFillings[3][0])]));
        this.Disc5 = new Slot("Disc5", new Disc(cfs.cfList[AlphabetMap.charToInt(sFillings[4][0])]));
        this.DiscR = new Slot("DiscR", new Disc(cfs.cfList[AlphabetMap.charToInt(sFillings[5][0])]));
        //FILLING POSITIONS 
        sTmp = tr.ReadLine();
        sTmp = sTmp.Split(':')[1];
        Disc1.FillingPosition = sTmp[0];
        Disc2.FillingPosition = sTmp[2];
        Disc3.FillingPosition = sTmp[4];
        Disc4.FillingPosition = sTmp[6];
        Disc5.FillingPosition = sTmp[8];
        DiscR.FillingPosition = sTmp[10];
        //DISC POSITIONS
        sTmp = tr.ReadLine();
        sTmp = sTmp.Split(':')[1];
        Disc1.DiscPosition = sTmp[0];
        Disc2.DiscPosition = sTmp[2];
        Disc3.DiscPosition = sTmp[4];
        Disc4.DiscPosition = sTmp[6];
        Disc5.DiscPosition = sTmp[8];

        //PINS DISCS 1-5
        sTmp = tr.ReadLine();
        sTmp = sTmp.Split(':')[1];
        // Digit i of the pin line is at index 2·i; any character other than '0' sets the pin.
        for (int i = 0; i < 26; i++)
        {
            if (sTmp[2 * i] == '0') Disc1.setPin(AlphabetMap.intToChar(i), false);
            else this.Disc1.setPin(AlphabetMap.intToChar(i), true);
        }
        sTmp = tr.ReadLine();
        sTmp = sTmp.Split(':')[1];
        for (int i = 0; i < 26; i++)
        {
            if (sTmp[2 * i] == '0') this.Disc2.setPin(AlphabetMap.intToChar(i), false);
            else this.Disc2.setPin(AlphabetMap.intToChar(i), true);
        }
        sTmp = tr.ReadLine();
        sTmp = sTmp.Split(':')[1];
        for (int i = 0; i < 26; i++)
        {
            if (sTmp[2 * i] == '0') this.Disc3.setPin(AlphabetMap.intToChar(i), false);
            else this.Disc3.setPin(AlphabetMap.intToChar(i), true);
        }
        sTmp = tr.ReadLine();
        sTmp = sTmp.Split(':')[1];
        for (int i = 0; i < 26; i++)
        {
            if (sTmp[2 * i] == '0') this.Disc4.setPin(AlphabetMap.intToChar(i), false);
            else this.Disc4.setPin(AlphabetMap.intToChar(i), true);
        }
        sTmp = tr.ReadLine();
        sTmp = sTmp.Split(':')[1];
        for (int i = 0; i < 26; i++)
        {
            if (sTmp[2 * i] == '0') this.Disc5.setPin(AlphabetMap.intToChar(i), false);
            else this.Disc5.setPin(AlphabetMap.intToChar(i), true);
        }
        sTmp = tr.ReadLine();
        sTmp = sTmp.Split(':')[1];
        // Only C, S or D changes the mode; any other letter leaves it as it was.
        char c = sTmp[0];
        if (c == 'C') this.Mode = CipherMode.Plain;
        if (c == 'S') this.Mode = CipherMode.Encryption;
        if (c == 'D') this.Mode = CipherMode.Decryption;
    }
}
