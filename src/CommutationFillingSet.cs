/// <summary>
/// The 26 commutation fillings 'A'..'Z', at index 0..25 of cfList. Their wirings are fixed here,
/// so text enciphered with some settings deciphers with the same settings in any other run.
/// </summary>
public class CommutationFillingSet
{
    /// <summary>
    /// Row i holds the targets of A..Z in order for filling i; the constructor passes its 26
    /// characters to init one by one.
    /// </summary>
    private static readonly string[] wirings = {
        "EGTCKNHIVWBXMFRYADUOSPQZLJ",
        "ZQHJLVFMPGXUODBKWNSRAECTYI",
        "JOZHWXEQVMNLGBUCPTDAFSRIKY",
        "EACWDJGORKUBFZXTPILYQMNHSV",
        "VTRHQWLMPNAIBYUOSXDKGFEZJC",
        "WQCITPVYKMBLGSRJAONDUHEXFZ",
        "THNUCLSWQIOMYDFPJGEZBRVAXK",
        "LNWHAXJBQUOKYETFRDMPZCGSIV",
        "EBFKJSVQWHUMATYZXLNICODGRP",
        "OWNGIMUZAXDLPKBVRSYQJETHCF",
        "UVWXMKDOHLZQATBYIGNCRPSFEJ",
        "IVDOLHURNPGQJTCAFBKZSXEMWY",
        "HORTAUVCLGJXEYSDIFBZPNQKMW",
        "HTNBCFLVWSZYKGAUMOQJRPEIXD",
        "XMOJGIQHTZALWDKPYCSFNUREBV",
        "HFYPJVBCKTMINQWRUOXLGDZASE",
        "SIMBFYZHEVKULPDRJNCTWGQXOA",
        "ZHVELPFISJWCQKDORAUYXNBMGT",
        "RTKJSCHANWGFYBUQIXVEZPODML",
        "AHNEZGWXTOYJKPMQIUCBLDVRFS",
        "BQYPHRGVDAKXUFOLZCSMENWTIJ",
        "RXZFVGTEKHLASDNMCPUOBIJQYW",
        "FYRAQKUMEGXWDVZHBLOINCJPTS",
        "CBDSVPTUENGLFQMIRJYHKXWZAO",
        "XGAHUBFYZPIDRTCKQEWNVOJMLS",
        "CDLFTPXVRUOKWBZSMNYGQIJAEH"
    };

    /// <summary>
    /// Each set builds its own 26 filling objects, so changing a filling's position in one set
    /// leaves other sets alone, while fillings at the same index in two sets share a wiring.
    /// </summary>
    public CommutationFilling[] cfList = new CommutationFilling[26];

    public CommutationFillingSet()
    {
        for (int i = 0; i < 26; i++)
        {
            string w = wirings[i];
            cfList[i] = new CommutationFilling(AlphabetMap.intToChar(i));
            // A row shorter than 26 characters would throw IndexOutOfRangeException here; the
            // filling position stays 'A', because only the name and wiring are set.
            cfList[i].init(w[0], w[1], w[2], w[3], w[4], w[5], w[6], w[7], w[8], w[9], w[10], w[11], w[12],
                    w[13], w[14], w[15], w[16], w[17], w[18], w[19], w[20], w[21], w[22], w[23], w[24], w[25]);
        }
    }
}
