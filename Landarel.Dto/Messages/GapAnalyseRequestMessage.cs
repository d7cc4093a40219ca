/*
 * Carries a BedrijfId, a ToepassingsgebiedIds array that starts empty, and the Herevalueren flag.
 */
namespace Landarel.Dto.Messages
{
    public class GapAnalyseRequestMessage : RequestMessage
    {
        public int BedrijfId { get; set; }
        public int[] ToepassingsgebiedIds { get; set; } = Array.Empty<int>();
        public bool Herevalueren { get; set; }
    }
}
