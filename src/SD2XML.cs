/*
 * Writes an SD2 machine's settings to an XML file and reads them back into an existing SD2. The
 * file has an SD2 root with Mode and a timestamp, a commutator element listing each letter's
 * image, and six disc elements: the five sequence positions in order, then DiscR. Each disc
 * carries its offset letter, its disc number or R, a 26-digit pin string and a filling element
 * with name, offset and letter table. Loading sets the mode, rewires the existing commutator, then
 * rebuilds every slot and the disc sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using WpfApplication1;

public class SD2XML
{
    /// <summary>
    /// Loading replaces this machine's slots but reuses its commutator object.
    /// </summary>
    private SD2 sd2;

    public SD2XML(SD2 sd2)
    {
        this.sd2 = sd2;
    }

    private XmlElement createCommutatorXml(XmlDocument doc)
    {
        XmlElement commutator = doc.CreateElement("commutator");
        for (char letter = 'A'; letter <= 'Z'; letter++)
        {
            XmlElement e = doc.CreateElement("letter");
            e.SetAttribute("preimage", "" + letter);
            // The image comes from Commutator.Result, so loading can pass the images straight back
            // to Commutator.init in A–Z order.
            e.SetAttribute("image", "" + sd2.Commutator.Result(letter));
            commutator.AppendChild(e);
        }
        return commutator;
    }


    private XmlElement createDiscXml(XmlDocument doc, int pos)
    {
        Slot d = sd2.Disc1;
        //what disc is it?
        string[] sp = sd2.DiscSequence.Split('-');
        // Positions 1–5 read the disc number from DiscSequence's dash-joined form: with
        // "3-1-4-5-2", pos 2 gives "1" and so Disc1. Any pos outside 1–5 means "R".
        string discid = "R";
        if (pos >= 1 && pos <= 5) discid = sp[pos - 1];
        switch (discid)
        {
            case "1": d = sd2.Disc1; break;
            case "2": d = sd2.Disc2; break;
            case "3": d = sd2.Disc3; break;
            case "4": d = sd2.Disc4; break;
            case "5": d = sd2.Disc5; break;
            case "R": d = sd2.DiscR; break;
        }
        //print its data
        XmlElement disc = doc.CreateElement("disc");
        disc.SetAttribute("offset", "" + d.DiscPosition);
        // Holds the disc number, which loadDiscInfo uses to pick the slot; the element order
        // carries the sequence.
        disc.SetAttribute("position", discid);

        XmlElement pins = doc.CreateElement("pins");
        pins.AppendChild(doc.CreateTextNode(d.pinPrint()));
        disc.AppendChild(pins);

        XmlElement filling = createCFElement(doc, d);
        disc.AppendChild(filling);

        return disc;
    }

    private XmlElement createCFElement(XmlDocument doc, Slot d)
    {
        XmlElement filling = doc.CreateElement("filling");
        filling.SetAttribute("name", "" + d.FillingName);
        filling.SetAttribute("offset", "" + d.FillingPosition);
        //letters
        for (char letter = 'A'; letter <= 'Z'; letter++)
        {
            XmlElement e = doc.CreateElement("letter");
            e.SetAttribute("preimage", "" + letter);
            // fillingResult skips the Position shift that Disc.Result applies, so this table is
            // the filling's unshifted mapping. loadCFInfo ignores it and rebuilds the filling from
            // its name.
            e.SetAttribute("image", "" + d.fillingResult(letter));
            filling.AppendChild(e);
        }
        return filling;
    }

    public void saveXml(string filename)
    {
        XmlDocument xdoc = new XmlDocument();
        XmlDeclaration decl = xdoc.CreateXmlDeclaration("1.0", null, null);
        xdoc.AppendChild(decl);

        XmlElement sd2x = xdoc.CreateElement("SD2");
        // Loading does not read this attribute.
        sd2x.SetAttribute("Date", DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString());
        sd2x.SetAttribute("Mode", sd2.Mode.ToString());
        xdoc.AppendChild(sd2x);

        sd2x.AppendChild(createCommutatorXml(xdoc));

        for (int i = 1; i <= 6; i++)
        {
            sd2x.AppendChild(createDiscXml(xdoc, i));
        }

        using System.IO.StreamWriter wrt = new System.IO.StreamWriter(filename);
        // The using declaration disposes the writer when the method ends, after Save has written
        // to it.
        xdoc.Save(wrt);
    }

    private void loadSD2info(XPathNavigator nav)
    {
        XPathNodeIterator i = nav.Select("/SD2");
        i.MoveNext();
        XPathNavigator n = i.Current;
        String mode = n.GetAttribute("Mode", "");
        // Matches the names CipherMode.ToString produces on save; anything else, a missing
        // attribute included, becomes Plain.
        if(mode=="Encryption") sd2.Mode=CipherMode.Encryption;
        else if(mode=="Decryption") sd2.Mode = CipherMode.Decryption;
        else sd2.Mode = CipherMode.Plain;
    }

    private void loadCommutatorInfo(XPathNavigator nav)
    {
        XPathNodeIterator i = nav.Select("/SD2/commutator/letter");
        // Entries stay '\0' for any letter with no matching element; a later duplicate preimage
        // overwrites an earlier one, and only the image's first character is kept.
        char[] letters = new char[26];
        while (i.MoveNext())
        {
            XPathNavigator n = i.Current;
            string preimage = n.GetAttribute("preimage", "");
            string image = n.GetAttribute("image", "");
            switch (preimage)
            {
                case "A": letters[0] = image[0]; break;
                case "B": letters[1] = image[0]; break;
                case "C": letters[2] = image[0]; break;
                case "D": letters[3] = image[0]; break;
                case "E": letters[4] = image[0]; break;
                case "F": letters[5] = image[0]; break;
                case "G": letters[6] = image[0]; break;
                case "H": letters[7] = image[0]; break;
                case "I": letters[8] = image[0]; break;
                case "J": letters[9] = image[0]; break;
                case "K": letters[10] = image[0]; break;
                case "L": letters[11] = image[0]; break;
                case "M": letters[12] = image[0]; break;
                case "N": letters[13] = image[0]; break;
                case "O": letters[14] = image[0]; break;
                case "P": letters[15] = image[0]; break;
                case "Q": letters[16] = image[0]; break;
                case "R": letters[17] = image[0]; break;
                case "S": letters[18] = image[0]; break;
                case "T": letters[19] = image[0]; break;
                case "U": letters[20] = image[0]; break;
                case "V": letters[21] = image[0]; break;
                case "W": letters[22] = image[0]; break;
                case "X": letters[23] = image[0]; break;
                case "Y": letters[24] = image[0]; break;
                case "Z": letters[25] = image[0]; break;
            }
        }
        // Rewires the commutator already in the machine, which exists only after initDefault or
        // initRandom has run.
        sd2.Commutator.init(letters[0], letters[1], letters[2], letters[3], letters[4], letters[5], letters[6],
                letters[7], letters[8], letters[9], letters[10], letters[11], letters[12], letters[13], 
                letters[14], letters[15], letters[16], letters[17], letters[18], letters[19], letters[20],
                letters[21], letters[22], letters[23], letters[24], letters[25]);
    }

    private void loadDiscInfo(XPathNavigator nav)
    {
        XPathNodeIterator i = nav.Select("/SD2/disc");
        // saveXml writes the five discs in sequence order, then DiscR.
        List<string> sequence = new List<string>();
        while (i.MoveNext())
        {
            XPathNavigator n = i.Current;
            string discPos = n.GetAttribute("position", "");
            // The slot is built from the file's filling and put into the machine first, then its
            // pins and offset are set. An unrecognized position attribute falls back to Disc1.
            Slot d = this.loadCFInfo(n);
            switch (discPos)
            {
                case "2": sd2.Disc2 = d; break;
                case "3": sd2.Disc3 = d; break;
                case "4": sd2.Disc4 = d; break;
                case "5": sd2.Disc5 = d; break;
                case "R": sd2.DiscR = d; break;
                default: sd2.Disc1 = d; break;
            }
            // DiscR stays out of the sequence; the other discs are joined in element order, e.g.
            // 3,1,4,5,2.
            if (discPos != "R") sequence.Add(discPos);
            this.loadPinInfo(n, d);
            string discOffset = n.GetAttribute("offset", "");
            // Only the first character of the offset attribute is used.
            d.DiscPosition = discOffset[0];
        }
        // The setter ignores a list that is not exactly five long, keeping the old sequence.
        sd2.DiscSequence = string.Join(",", sequence);
    }

    private void loadPinInfo(XPathNavigator cDisc, Slot d)
    {
        XPathNodeIterator i = cDisc.Select("pins");
        i.MoveNext();
        string pins = i.Current.Value;
        for (char c = 'A'; c <= 'Z'; c++)
        {
            // Character k of the text belongs to letter 'A'+k; anything other than '0' sets the
            // pin, and a text shorter than 26 characters throws.
            d.setPin(c, pins[AlphabetMap.charToInt(c)] != '0');
        }

    }

    private Slot loadCFInfo(XPathNavigator cDisc)
    {
        XPathNodeIterator i = cDisc.Select("filling");
        i.MoveNext();
        XPathNavigator n = i.Current;
        string cfName = n.GetAttribute("name", "");
        string cfOffset = n.GetAttribute("offset", "");
        // The name's first letter indexes cfList, e.g. 'C' gives index 2.
        int idx = AlphabetMap.charToInt(cfName[0]);
        // A new filling set is built for each disc rather than using the machine's cfs.
        CommutationFillingSet cfs=new CommutationFillingSet();
        Slot d = new Slot("Disc", new Disc(cfs.cfList[idx]));
        d.FillingPosition = cfOffset[0];
        return d;
    }

    public void loadXml(string filename)
    {
        XmlDocument doc = new XmlDocument();
        // With XmlResolver null, Load does not fetch external DTDs or entities the file refers to.
        doc.XmlResolver = null;
        doc.Load(filename);
        XPathNavigator nav = doc.CreateNavigator();
        // The mode is read first, then the commutator, then the discs; the commutator step needs
        // the machine's existing Commutator.
        loadSD2info(nav);
        loadCommutatorInfo(nav);
        loadDiscInfo(nav);

    }
}
