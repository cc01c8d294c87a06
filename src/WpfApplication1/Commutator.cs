/*
 * Wraps the Permutation base type, passing lookups and setup straight through to it, and adds a
 * Settings string that reads back the current mapping of all 26 capital letters.
 */
namespace WpfApplication1
{
    public class Commutator : Permutation
    {
        /// <summary>
        /// Hides the base member with new but only forwards to it, so calls through either type
        /// give the same answer.
        /// </summary>
        public new char Result(char character)
        {
            return base.Result(character);
        }

        public new char Image(char character)
        {
            return base.Image(character);
        }

        /// <summary>
        /// Takes one character per letter in alphabetical order and hands all 26 to the base setup
        /// in that same order.
        /// </summary>
        public new void init(char A, char B, char C, char D, char E, char F, char G, char H, char I, char J, char K, char L, char M, char N, char O, char P, char Q, char R, char S, char T, char U, char V, char W, char X, char Y, char Z)
        {
            base.init(A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z);
        }

        public string Settings
        {
            get
            {
                // Builds a 26-character string in A to Z order, so index 0 holds Result('A') and
                // index 25 holds Result('Z').
                string temp = "";
                temp = temp + Result('A');
                temp = temp + Result('B');
                temp = temp + Result('C');
                temp = temp + Result('D');
                temp = temp + Result('E');
                temp = temp + Result('F');
                temp = temp + Result('G');
                temp = temp + Result('H');
                temp = temp + Result('I');
                temp = temp + Result('J');
                temp = temp + Result('K');
                temp = temp + Result('L');
                temp = temp + Result('M');
                temp = temp + Result('N');
                temp = temp + Result('O');
                temp = temp + Result('P');
                temp = temp + Result('Q');
                temp = temp + Result('R');
                temp = temp + Result('S');
                temp = temp + Result('T');
                temp = temp + Result('U');
                temp = temp + Result('V');
                temp = temp + Result('W');
                temp = temp + Result('X');
                temp = temp + Result('Y');
                temp = temp + Result('Z');
                return temp;
            }
        }
    }
}
