/*
 * Lists ten bodies in declaration order; Sole is zero, Plutone nine.
 */
namespace AstroMatchLite
{
    public enum PianetiInOrdine { Sole, Luna, Mercurio, Venere, Marte, Giove, Saturno, Urano, Nettuno, Plutone }
}
