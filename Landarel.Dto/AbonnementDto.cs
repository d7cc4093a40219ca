/*
 * Holds only an integer Id, carried by the Abonnement messages.
 */
namespace Landarel.Dto
{
    public class AbonnementDto
    {
        public int Id { get; set; }
    }
}
