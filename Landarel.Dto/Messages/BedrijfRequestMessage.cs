/*
 * Wraps one BedrijfDto, which its only constructor takes as an argument.
 */
namespace Landarel.Dto.Messages
{
    public class BedrijfRequestMessage : RequestMessage
    {
        public BedrijfRequestMessage(BedrijfDto bedrijf)
        {
            Bedrijf = bedrijf;
        }

        public BedrijfDto Bedrijf { get; set; }
    }
}
