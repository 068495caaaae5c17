namespace Combinatorics
{
    /// <summary>
    /// Walks the k-element combinations of n items in lexicographic order: PickFrom picks the
    /// current combination out of an array, Next returns the next one or null after the last.
    /// </summary>
    internal class CombinationWalker
    {
        private readonly int n;
        private readonly int[] indices;

        public CombinationWalker(int n, int k)
        {
            this.n = n;
            indices = new int[k];
            for (int i = 0; i < k; i++)
            {
                indices[i] = i;
            }
        }

        private CombinationWalker(int n, int[] indices)
        {
            this.n = n;
            this.indices = indices;
        }

        public string[] PickFrom(string[] items)
        {
            string[] result = new string[indices.Length];
            for (int i = 0; i < indices.Length; i++)
            {
                result[i] = items[indices[i]];
            }
            return result;
        }

        public CombinationWalker Next()
        {
            int k = indices.Length;
            int i = k - 1;
            while (i >= 0 && indices[i] == n - k + i)
            {
                i--;
            }
            if (i < 0)
            {
                return null;
            }
            int[] next = (int[])indices.Clone();
            next[i]++;
            for (int j = i + 1; j < k; j++)
            {
                next[j] = next[j - 1] + 1;
            }
            return new CombinationWalker(n, next);
        }
    }
}
