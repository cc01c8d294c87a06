/*
 * xUnit tests that build SD2 machines from a new Random and a new CommutationFillingSet and check
 * them only through public members. Most tests encipher a text, then decipher it or compare it
 * with a second machine given the same settings by initDefault, by a binary save and load, or by
 * an XML save and load. Others check rotateInfo against step, and check that Image undoes Result.
 */
using System;
using System.IO;
using System.Linq;
using WpfApplication1;
using Xunit;

public class SD2Tests
{
    /// <summary>
    /// Ten A's at the start and ten Z's at the end make runs of one letter, so the first ten cipher
    /// letters show whether the key changes from letter to letter; the text is 55 letters long.
    /// </summary>
    private const string Text = "AAAAAAAAAATHEQUICKBROWNFOXJUMPSOVERTHELAZYDOGZZZZZZZZZZ";

    /// <summary>
    /// Every call starts from initDefault, so two machines made here hold the same settings and one
    /// can decipher what the other enciphered.
    /// </summary>
    private static SD2 DefaultMachine(CipherMode mode)
    {
        SD2 machine = new SD2(new Random(), new CommutationFillingSet());
        machine.initDefault();
        machine.Mode = mode;
        return machine;
    }

    [Fact]
    public void EncryptionIsUndoneByDecryptionAndPlainLeavesTextAndDiscs()
    {
        string cipher = DefaultMachine(CipherMode.Encryption).move(Text);

        Assert.NotEqual(Text, cipher);
        Assert.True(cipher.Substring(0, 10).Distinct().Count() > 1);
        Assert.Equal(Text, DefaultMachine(CipherMode.Decryption).move(cipher));

        SD2 plain = DefaultMachine(CipherMode.Plain);
        // Plain mode must leave both the text and the disc angles as they were.
        string angles = plain.RotorDiscAngles;
        Assert.Equal(Text, plain.move(Text));
        Assert.Equal(angles, plain.RotorDiscAngles);
    }

    [Fact]
    public void InitRandomGivesAWorkingMachineWithDifferentFillings()
    {
        SD2 machine = new SD2(new Random(), new CommutationFillingSet());
        machine.initRandom();
        machine.Mode = CipherMode.Encryption;
        string cipher = machine.move(Text);

        // Only the five disc positions go back to 'A', so the test expects initRandom to start the
        // discs there, and decryption reuses its fillings, pins and commutator.
        machine.Disc1.DiscPosition = 'A';
        machine.Disc2.DiscPosition = 'A';
        machine.Disc3.DiscPosition = 'A';
        machine.Disc4.DiscPosition = 'A';
        machine.Disc5.DiscPosition = 'A';
        machine.Mode = CipherMode.Decryption;

        Assert.NotEqual(Text, cipher);
        Assert.Equal(Text, machine.move(cipher));
        Assert.NotEqual(Letters(machine.Disc1.fillingResult), Letters(machine.Disc2.fillingResult));
    }

    /// <summary>The 26 letters that map gives for A..Z.</summary>
    private static string Letters(Func<char, char> map)
    {
        return new string(Enumerable.Range(0, 26).Select(i => map(AlphabetMap.intToChar(i))).ToArray());
    }

    [Fact]
    public void SaveThenLoadGivesAMachineThatEnciphersAlike()
    {
        SD2 saved = DefaultMachine(CipherMode.Encryption);
        // Moving first, then changing a filling position and a pin, gives settings unlike a fresh
        // default machine, so the file must carry them.
        saved.move("SOMELETTERS");
        saved.Disc3.FillingPosition = 'K';
        saved.Disc1.setPin('C', true);
        string file = Path.GetTempFileName();
        saved.save(file);

        // Starting in Plain mode means the Mode check proves that load set the mode.
        SD2 loaded = DefaultMachine(CipherMode.Plain);
        loaded.load(file);
        File.Delete(file);

        Assert.Equal(CipherMode.Encryption, loaded.Mode);
        Assert.Equal(saved.RotorDiscAngles, loaded.RotorDiscAngles);
        // Both machines encipher from their current state, so equal output needs the whole state
        // restored, not just the angles.
        Assert.Equal(saved.move(Text), loaded.move(Text));
    }

    [Fact]
    public void SaveXmlThenLoadXmlBringsBackEverySetting()
    {
        CommutationFillingSet fillings = new CommutationFillingSet();
        SD2 saved = DefaultMachine(CipherMode.Decryption);
        saved.DiscSequence = "3,1,5,2,4";
        // Replacing slots gives fillings other than the defaults, so the XML must record which
        // filling each slot holds.
        saved.Disc1 = new Slot("Disc 1", new Disc(fillings.cfList[10]));
        saved.Disc4 = new Slot("Disc 4", new Disc(fillings.cfList[0]));
        saved.DiscR = new Slot("Disc R", new Disc(fillings.cfList[25]));
        saved.Disc1.FillingPosition = 'F';
        saved.DiscR.FillingPosition = 'Q';
        saved.Disc2.DiscPosition = 'M';
        saved.Disc4.DiscPosition = 'Z';
        saved.Disc4.setPin('B', true);
        saved.Disc5.setPin('A', false);
        saved.Commutator.initRandomPermutation();
        string file = Path.GetTempFileName();
        new SD2XML(saved).saveXml(file);

        SD2 loaded = DefaultMachine(CipherMode.Plain);
        new SD2XML(loaded).loadXml(file);
        File.Delete(file);

        Assert.Equal(saved.DiscSequence, loaded.DiscSequence);
        Assert.Equal(saved.CommutationFillingSet, loaded.CommutationFillingSet);
        Assert.Equal(saved.CommutationFillingAngles, loaded.CommutationFillingAngles);
        Assert.Equal(saved.RotorDiscAngles, loaded.RotorDiscAngles);
        Assert.Equal(saved.CommutatorSettings, loaded.CommutatorSettings);
        Assert.Equal(CipherMode.Decryption, loaded.Mode);
        // Three copies make 165 letters, so many more steps run than with one copy.
        Assert.Equal(saved.move(Text + Text + Text), loaded.move(Text + Text + Text));
    }

    [Fact]
    public void RotateInfoGivesTheTurnsThatStepMakes()
    {
        // With no active pin the cascade runs to its end on every step.
        SD2 machine = DefaultMachine(CipherMode.Encryption);
        foreach (Slot slot in machine.SlotSequence)
        {
            for (char c = 'A'; c <= 'Z'; c++) slot.setPin(c, false);
        }
        for (int n = 0; n < 300; n++)
        {
            // rotateInfo is read before step and must give, for each of the first five slots, how
            // many places step turns it.
            int[] info = machine.rotateInfo();
            char[] before = machine.SlotSequence.Select(s => s.DiscPosition).ToArray();
            machine.step('A');
            for (int k = 0; k < 5; k++)
            {
                // Adding 26 keeps a wrap-around positive: before 'Y' and after 'B' give -23 + 26 =
                // 3 turns.
                int turn = (machine.SlotSequence[k].DiscPosition - before[k] + 26) % 26;
                Assert.Equal(info[k], turn);
            }
        }
        // Window1 counts each typed letter; step itself does not.
        Assert.Equal(0, machine.Counter);
    }

    [Fact]
    public void SlotTurnChangesItsMappingAndImageUndoesResult()
    {
        Slot slot = new Slot("Disc", new Disc(new CommutationFillingSet().cfList[4]));
        slot.FillingPosition = 'C';
        string atA = Letters(slot.Result);

        // The test expects one turn of the disc to change the slot's 26-letter map.
        slot.rotateDisc(1);
        string atB = Letters(slot.Result);

        Assert.NotEqual(atA, atB);
        for (char c = 'A'; c <= 'Z'; c++) Assert.Equal(c, slot.Image(slot.Result(c)));
    }

    [Fact]
    public void PermutationImageUndoesResultAndRandomOnesDiffer()
    {
        Commutator commutator = new Commutator();
        commutator.init('S', 'T', 'L', 'A', 'O', 'K', 'F', 'X', 'E', 'C', 'J', 'Q', 'G',
                'D', 'H', 'V', 'B', 'M', 'W', 'Y', 'U', 'R', 'P', 'Z', 'I', 'N');
        Assert.Equal("STLAOKFXECJQGDHVBMWYURPZIN", commutator.Settings);
        for (char c = 'A'; c <= 'Z'; c++) Assert.Equal(c, commutator.Image(commutator.Result(c)));

        Permutation first = new Permutation();
        first.initRandomPermutation();
        Permutation second = new Permutation();
        second.initRandomPermutation();
        // Exactly 26 distinct letters from A..Z means the shuffle is a full permutation.
        Assert.Equal(26, first.ToString().Distinct().Count(c => c >= 'A' && c <= 'Z'));
        // Both shuffles draw from Permutation's shared static generator; equal orders are possible
        // but very unlikely.
        Assert.NotEqual(first.ToString(), second.ToString());
    }
}
