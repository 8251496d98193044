/*
 * Command reply that holds only the inherited Language and UserSID fields.
 */
namespace QuadeDor.WebAPI
{
    public class CommandResponse : LocalizedRequest { }
}
