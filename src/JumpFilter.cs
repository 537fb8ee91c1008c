/*
 * Wraps another position processor: it runs that processor first, marks jump points against a
 * speed threshold, drops them, and rebuilds distances on the remaining points.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    public class JumpFilter : BaseCarPositionsProcessor
    {
        BaseCarPositionsProcessor BaseProcessor;

        /// <summary>
        /// The constructor always replaces this 250 with its jumpSpeed argument.
        /// </summary>
        private int JumpSpeed = 250;

        public override string Info
        {
            // The description chains down through the wrapped processors, and each one adds its
            // own line in front.
            get { return ("Фильтр отскоков.\n\r" + BaseProcessor.Info); }
        }

        public JumpFilter(BaseCarPositionsProcessor xFilter, int jumpSpeed)
        {
            Debug.WriteLine("Petr JumpFilter Constructor");

            BaseProcessor = xFilter;
            JumpSpeed = jumpSpeed;
        }

        public override List<MoveAreaItemType> DoProcess(List<MoveAreaItemType> Positions)
        {
            List<MoveAreaItemType> newPos;
            BaseProcessor.DoProcess(Positions);

            Positions = BaseProcessor.DoProcess(Positions);
            JumpPoints(Positions, JumpSpeed);

            newPos = new List<MoveAreaItemType>();
            for (int i = 0; i < Positions.Count; i++)
                if (!Positions[i].IsJumpPoint)
                {

                    newPos.Add(Positions[i]);
                }

            // Distances are refilled because removing points changes the segments between
            // neighbours.
            return (FillDistanse(newPos));
        }

    }
}
