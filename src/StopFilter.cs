/*
 * Wraps another position processor: it runs that processor, marks stop points using its minimum
 * speed and a zero minimum duration, keeps each run of stop points only as its first and last
 * point, and then rebuilds distances.
 */
using System.Collections.Generic;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    public class StopFilter : BaseCarPositionsProcessor
    {
        BaseCarPositionsProcessor BaseProcessor;

        /// <summary>
        /// The constructor always replaces this 250 with its minSpeed argument.
        /// </summary>
        private int MinSpeed = 250;

        public override string Info
        {
            get { return ("Фильтр стоянок.\n\r" + BaseProcessor.Info); }
        }

        public StopFilter(BaseCarPositionsProcessor xFilter, int minSpeed)
        {
            BaseProcessor = xFilter;
            MinSpeed = minSpeed;
        }

        
        public override List<MoveAreaItemType> DoProcess(List<MoveAreaItemType> Positions)
        {
            Positions = BaseProcessor.DoProcess(Positions);
            // A minimum duration of 0 is passed to StopPoints.
            StopPoints(Positions, 0, MinSpeed);
            List<MoveAreaItemType> newPos = new List<MoveAreaItemType>();

            for (int i = 0; i < Positions.Count; i++)
                if (!Positions[i].IsStopPoint)
                {
                    newPos.Add(Positions[i]);
                }
                else
                {

                    // For a run at indexes 3 to 6, index 3 is added and the while loop stops at 7.
                    // Index 6 is then added, and i goes back to 6 so that the for loop's increment
                    // resumes at 7.
                    newPos.Add(Positions[i]);
                    while (Positions[i].IsStopPoint)
                    {
                        i++;
                        // A run that reaches the end of the list adds the last point and returns
                        // at once.
                        if (i > Positions.Count - 1)
                        {
                            newPos.Add(Positions[i - 1]);
                            return (FillDistanse(newPos));
                        }
                    }
                    newPos.Add(Positions[i - 1]);
                    i--;
                };
            return (FillDistanse(newPos));
        }
    }
}
