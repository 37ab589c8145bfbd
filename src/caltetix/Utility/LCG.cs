namespace caltetix.Utility {
  // Linear-Congruential-Generator prototype  | N_t+1 = (aN_t + c) mod m, m = 2^32
  public class LCG {
    //                   a,  c, s : m = 2^n
    internal long a, c, s; // 0 < m, 0 < a < m, 0 <= c < m, 0 <= s < m
    protected LCG() { }
    protected LCG(long seed) { s = seed; }
    protected void init(long a, long c, long s) { this.a = a; this.c = c; this.s = s; }
    /// <summary>
    /// Masking to 32 bits is the mod m; the result becomes the state, so next() continues from it.
    /// </summary>
    public long next(long seed) { s = (a*seed) + c; s &= 0xffffffff; return s; }
    public long next() { return next(s); }
  }

  // Numerical Recipes in C,
  public class LCG_NumericalRecipes : LCG {
    public LCG_NumericalRecipes() { init(0); }
    public LCG_NumericalRecipes(long seed) { init(seed); }
    public void init(long seed) { init(1664525,1013904223,seed); }
  }

  // glibc implementation,
  public class LCG_glibc : LCG {
    public LCG_glibc() { init(0); }
    public LCG_glibc(long seed) { init(seed); }
    /// <summary>
    /// From seed 0, the first next() returns 12345.
    /// </summary>
    public void init(long seed) { init(1103515245,12345,seed); }
  }
}
