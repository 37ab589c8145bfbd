/*
 * Masks bytes by XORing them with a keystream from an LCG that uses glibc constants. seed() hands
 * out seeds from a clock-seeded generator that all instances share.
 */
using System;

namespace caltetix.Utility {
  public class Encriptor {
    private static LCG_NumericalRecipes _s = new LCG_NumericalRecipes(System.DateTime.Now.ToFileTimeUtc() & 0xffffffff);
    public uint seed() {
      return (uint)_s.next();
    }
    public void init(uint seed) {
      p = 0;
      r = (uint)s.next(seed);
    }
    public byte enc(byte b) {
      b = (byte)(b ^ r);
      p++;
      r >>= 8;
      // Each 32-bit value masks four bytes, lowest byte first, and then a fresh value is drawn.
      if (p == 4) next();
      return b;
    }
    public void enc(byte[] b, int o, int l) {
      while (0 < l--) {
        b[o] = enc(b[o]);
        o++;
      }
    }
    private void next() {
      p = 0;
      r = (uint)s.next();
    }
    private int p;
    private uint r;
    private LCG_glibc s = new LCG_glibc();
  }
}
