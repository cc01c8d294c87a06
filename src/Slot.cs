/// <summary>
/// A named place in the machine that holds one disc. The slot meets its disc turned by the disc
/// position, so stepping the disc changes the mapping.
/// </summary>
public class Slot
{
    private string name;
    private Disc disc;

    public Slot(string name, Disc disc)
    {
        this.name = name;
        this.disc = disc;
    }

    public char DiscPosition
    {
        get
        {
            return this.disc.Position;
        }
        set
        {
            this.disc.Position = value;
        }
    }

    public char FillingPosition
    {
        get
        {
            return this.disc.FillingPosition;
        }
        set
        {
            this.disc.FillingPosition = value;
        }
    }

    public char FillingName
    {
        get
        {
            return this.disc.FillingName;
        }
    }

    public bool IsActivePin
    {
        get
        {
            return this.disc.IsActivePin;
        }
    }

    public bool getPin(char c)
    {
        return this.disc.getPin(c);
    }

    public void setPin(char c, bool value)
    {
        this.disc.setPin(c, value);
    }

    public void rotateDisc(int i)
    {
        this.disc.rotate(i);
    }

    /// <summary>
    /// A letter entering at contact c goes into the disc at c + disc offset and leaves at the
    /// disc's answer minus that offset.
    /// </summary>
    public char Result(char character)
    {
        character = this.disc.Result(AlphabetMap.intToChar(AlphabetMap.charToInt(character) + this.disc.Offset));
        return AlphabetMap.intToChar(AlphabetMap.charToInt(character) - this.disc.Offset);
    }

    public char Image(char character)
    {
        character = this.disc.Image(AlphabetMap.intToChar(AlphabetMap.charToInt(character) + this.disc.Offset));
        return AlphabetMap.intToChar(AlphabetMap.charToInt(character) - this.disc.Offset);
    }

    public string pinPrint()
    {
        return this.disc.pinPrint();
    }

    public char fillingResult(char c)
    {
        return this.disc.fillingResult(c);
    }
}
