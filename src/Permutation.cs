using System;

/// <summary>
/// A one-to-one map of the letters A..Z, held as the targets of A..Z in order.
/// </summary>
public class Permutation
{
    // One generator for all permutations, so that several made one after another differ.
    private static Random rand = new Random();
    private char[] targets = new char[26];

    /// <summary>
    /// Takes the targets for A through Z in alphabet order.
    /// </summary>
    public void init(char A, char B, char C, char D, char E, char F, char G, char H, char I, char J, char K, char L, char M, char N, char O, char P, char Q, char R, char S, char T, char U, char V, char W, char X, char Y, char Z)
    {
        targets = new char[26] { A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z };
    }

    public char Result(char character)
    {
        return targets[AlphabetMap.charToInt(character)];
    }

    /// <summary>
    /// The letter that Result maps to character. A character that no letter maps to comes back
    /// unchanged.
    /// </summary>
    public char Image(char character)
    {
        for (int i = 0; i < 26; i++)
        {
            if (targets[i] == character) return AlphabetMap.intToChar(i);
        }
        return character;
    }

    /// <summary>
    /// Shuffles A..Z into a new random order (Fisher-Yates).
    /// </summary>
    public void initRandomPermutation()
    {
        for (int i = 0; i < 26; i++) targets[i] = AlphabetMap.intToChar(i);
        for (int i = 25; i > 0; i--)
        {
            int j = rand.Next(i + 1);
            char tmp = targets[i];
            targets[i] = targets[j];
            targets[j] = tmp;
        }
    }

    /// <summary>
    /// The 26 targets of A..Z in order.
    /// </summary>
    public override string ToString()
    {
        return new string(targets);
    }
}
