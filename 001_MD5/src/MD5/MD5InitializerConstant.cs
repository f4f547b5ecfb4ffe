/*
 * Names four 32-bit starting words, A to D, as uint values.
 */
namespace MD5 {
    public enum MD5InitializerConstant : uint {
        A = 0x67452301,
        B = 0xEFCDAB89,
        C = 0x98BADCFE,
        D = 0x10325476
    }
}
