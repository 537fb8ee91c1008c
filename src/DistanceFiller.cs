/*
 * Uses FillDistanse as its DoProcess step, so each item's Distance becomes the running path total.
 * The list is changed in place and then returned.
 */
using System.Collections.Generic;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    public class DistanceFiller :BaseCarPositionsProcessor
    {
        public DistanceFiller()
		{
		}
        public override string Info
        {
            get
            {
                return "Класс для заполнения пути.\n\r";
            }
        }

        public override List<MoveAreaItemType> DoProcess(List<MoveAreaItemType> Positions)
        {
            return FillDistanse(Positions);
        }

        
    }
}
