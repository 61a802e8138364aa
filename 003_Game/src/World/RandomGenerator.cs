namespace World
{
    /// <summary>
    /// Seeded generator in the form of C's srand/rand (linear congruential, results 0..32767), so a
    /// seed gives the same sequence on every run.
    /// </summary>
    public class RandomGenerator
    {
        private uint m_Seed = 1;

        public void Srand(int seed)
        {
            m_Seed = (uint)seed;
        }

        public int Rand()
        {
            m_Seed = m_Seed * 214013u + 2531011u;
            return (int)((m_Seed >> 16) & 0x7FFF);
        }
    }
}
