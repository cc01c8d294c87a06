/// <summary>
/// The letter wiring of a disc: a permutation with a name letter and a position letter (the
/// filling angle), which is 'A' when new.
/// </summary>
public class CommutationFilling : Permutation
{
    private char name;
    private char position = 'A';

    public CommutationFilling(char name)
    {
        this.name = name;
    }

    public char Name
    {
        get
        {
            return this.name;
        }
        set
        {
            this.name = value;
        }
    }

    public char Position
    {
        get
        {
            return this.position;
        }
        set
        {
            this.position = value;
        }
    }

    public void initRandom()
    {
        this.initRandomPermutation();
    }
}
