/*
 * Models one rotor disc built around a commutation filling that substitutes letters, with a turn
 * offset of 0–25 exposed as a letter and 26 on/off pins. Result and Image shift a letter forward
 * by the filling's Position, pass it through the filling's Result or Image, and shift it back; the
 * disc's own offset does not enter them. The offset instead decides which pin IsActivePin reads,
 * and rotate moves it modulo 26.
 */
using System;

public class Disc
{
    private CommutationFilling commutationFilling;
    private int offset;
    /// <summary>
    /// Pin k belongs to letter 'A'+k; pinPrint writes them in this order as a 26-character 0/1
    /// string.
    /// </summary>
    private bool[] pins = new bool[26];
    // One generator for all discs, so that discs given random positions one after another differ.
    private static Random rand = new Random();

    public bool getPin(char c)
    {
        return pins[AlphabetMap.charToInt(c)];
    }

    public void setPin(char c, bool value)
    {
        pins[AlphabetMap.charToInt(c)] = value;
    }

    public void setPins(bool A, bool B, bool C, bool D, bool E, bool F, bool G, bool H, bool I, bool J, bool K,
                        bool L, bool M, bool N, bool O, bool P, bool Q, bool R, bool S, bool T, bool U, bool V,
                        bool W, bool X, bool Y, bool Z)
    {
        pins[0] = A; pins[1] = B; pins[2] = C; pins[3] = D; pins[4] = E; pins[5] = F; pins[6] = G; pins[7] = H; pins[8] = I; pins[9] = J; pins[10] = K;
        pins[11] = L; pins[12] = M; pins[13] = N; pins[14] = O; pins[15] = P; pins[16] = Q; pins[17] = R; pins[18] = S; pins[19] = T; pins[20] = U; pins[21] = V;
        pins[22] = W; pins[23] = X; pins[24] = Y; pins[25] = Z;
    }

    public bool IsActivePin
    {
        get
        {
            // Reads the pin 16 letters past the current position, wrapping through intToChar: at
            // position 'K' (10) the index is 26, folded to 0, so pin A is read.
            return this.getPin(AlphabetMap.intToChar(AlphabetMap.charToInt(Position) + 16));
        }
    }

    public char Result(char character)
    {
        // Adding two char codes works because 'A' is 65 and 2·65 = 130 is a multiple of 26: 'C'
        // (67) with filling Position 'B' (66) gives 133 % 26 = 3, i.e. 'D', a shift by B's index
        // 1.
        character = AlphabetMap.intToChar((character + commutationFilling.Position) % 26);
        character = commutationFilling.Result(character);
        // The difference of two char codes is already the index difference, and adding 26 keeps it
        // non-negative: 'F' − 'B' + 26 = 30, and 30 % 26 = 4, giving 'E'.
        character = AlphabetMap.intToChar((character - commutationFilling.Position + 26) % 26);
        return character;
    }

    public char Image(char character)
    {
        character = AlphabetMap.intToChar((character + commutationFilling.Position) % 26);
        character = commutationFilling.Image(character);
        character = AlphabetMap.intToChar((character - commutationFilling.Position + 26) % 26);
        return character;
    }

    public Disc(CommutationFilling commutationFilling)
    {
        this.commutationFilling = commutationFilling;
        this.offset = 0;
    }

    public void initRandomPosition()
    {
        // Next never returns a negative number, so the remainder is always 0–25.
        int num = rand.Next() % 26;
        this.Position = AlphabetMap.intToChar(num);
    }

    public int Offset
    {
        get
        {
            return this.offset;
        }
        set
        {
            this.offset = value;
        }
    }

    public char Position
    {
        get
        {
            return AlphabetMap.intToChar(offset);
        }
        set
        {
            this.offset = AlphabetMap.charToInt(value);
        }
    }

    public char FillingPosition
    {
        get
        {
            return this.commutationFilling.Position;
        }
        set
        {
            this.commutationFilling.Position = value;
        }
    }

    public char FillingName
    {
        get
        {
            return this.commutationFilling.Name;
        }
        set
        {
            this.commutationFilling.Name = value;
        }
    }

    public void rotate(int i)
    {
        // Adding 26 keeps the sum non-negative for steps down to −26 before the modulo.
        Offset = (Offset + i + 26) % 26;
    }

    public void debugPrint()
    {
        // Prints each stage of Result for every letter: input, shifted, passed through the
        // filling, shifted back.
        for (char i = 'A'; i <= 'Z'; i++)
        {
            char tmp = AlphabetMap.intToChar((i + commutationFilling.Position) % 26);
            System.Console.Write(i.ToString() + "->");
            System.Console.Write(tmp.ToString() + "->");
            tmp = commutationFilling.Result(tmp);
            System.Console.Write(tmp.ToString() + "->");
            tmp = AlphabetMap.intToChar((tmp - commutationFilling.Position + 26) % 26);
            System.Console.WriteLine(tmp.ToString());
        }
    }

    public string pinPrint()
    {
        string ret = "";
        for (int i = 0; i <= 25; i++)
        {
            if (this.pins[i]) ret += "1";
            else ret += "0";
        }
        return ret;
    }

    public char fillingResult(char c)
    {
        return this.commutationFilling.Result(c);
    }
}
