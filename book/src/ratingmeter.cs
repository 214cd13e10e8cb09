/*
 * Server control that draws an average rating as a one-row HTML table with MaxRating cells. The
 * average is Score divided by Votes. Each cell is filled with a red image, a white image, or both,
 * split in proportion to the fraction of the rating that falls in that cell. With zero votes, or
 * an average above MaxRating, only a one-line paragraph is written.
 */
namespace book
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    // CONTROL DEFINITION (used by CALLER)
    // <MYRATING Score="50.0" Votes="2200" />
    //
    // CONTROL IMPLEMENTATION BELOW
    public class ratingmeter : Control
    {
        private bool m_bShowRatingText;
        private long m_lCellWidth;
        private long m_lCellHeight;
        /// <summary>
        /// Total of all scores cast. Render divides it by m_lVotes to get the average.
        /// </summary>
        private double m_fScore;
        /// <summary>
        /// Number of votes. Zero selects the "no votes" output.
        /// </summary>
        private long m_lVotes;
        private long m_lMaxRating;

        /// <summary>
        /// Score is left at 0. A new meter therefore shows "no votes" until Votes is set.
        /// </summary>
        public ratingmeter()
        {
            // Initialize Default Settings for this Control...
            this.m_lVotes = 0;
            this.m_lMaxRating = 5;
            this.m_lCellWidth = 20;
            this.m_lCellHeight= 5;
            this.m_bShowRatingText = true;
        }

        public double Score
        {
            get
            {
                return m_fScore;
            }
            set
            {
                this.m_fScore = value;
            }
        }

        public long Votes
        {
            get
            {
                return m_lVotes;
            }
            set
            {
                this.m_lVotes = value;
            }
        }

        public long MaxRating
        {
            get
            {
                return m_lMaxRating;
            }
            set
            {
                this.m_lMaxRating = value;
            }
        }
        public long CellWidth
        {
            get
            {
                return m_lCellWidth;
            }
            set
            {
                this.m_lCellWidth = value;
            }
        }

        public long CellHeight
        {
            get
            {
                return m_lCellHeight;
            }
            set
            {
                this.m_lCellHeight= value;
            }
        }

        public bool ShowText
        {
            get
            {
                return m_bShowRatingText;
            }
            set
            {
                this.m_bShowRatingText = value;
            }
        }

        // Custom RENDERER
        protected override void Render(HtmlTextWriter objWriter)
        {
            // Get RATING and create a ratio data structure...
            if (m_lVotes == 0)
            {
                NoRating(objWriter);
                return;
            }
            // Average rating: Score 50 with 20 votes gives 2.5. The long vote count is promoted,
            // so this is floating-point division.
            double dRating = m_fScore / m_lVotes;
            // An average above MaxRating would need more cells than the table has, so an error
            // paragraph is written instead.
            if (dRating > m_lMaxRating)
            {
                RaiseError(objWriter,"Average rating exceeds maximum defined");
                return;
            }

            // START RENDERING HTML CONTROL HERE...
            objWriter.Write("<table border='2' cellpadding='0' cellspacing='0'>");
            objWriter.Write("<tr>");

            long l;
            long l1, l2;

            // One cell per rating point. dRating holds the part of the average not yet drawn when
            // the cell is reached.
            for(l=0; l < m_lMaxRating; l++)
            {
                objWriter.Write("<td width=" + m_lCellWidth + " height=" + m_lCellHeight + ">");
                if(dRating > 0){
                    // A remainder greater than 1 fills the whole cell. Exactly 1 takes the
                    // proportional branch, which gives l1 equal to CellWidth and l2 equal to 0, so
                    // the cell is still all red.
                    if(dRating > 1) {
                       objWriter.Write("<img src='images/reddot.gif' width="+m_lCellWidth+" height="+m_lCellHeight+" border='0' />");
                    }
                    else{
                       // SPECIAL CASE - Paint a proportioned image
                       l1 = (long) (m_lCellWidth * dRating);
                       // The cell's width is split: for an average of 2.5 with CellWidth 20, the
                       // third cell gets 10 pixels red and 10 white.
                       l2 = m_lCellWidth - l1;

                       // Now paint images...
                       if(l1 != 0){
                          objWriter.Write("<img src='images/reddot.gif' width=" + l1 + " height=" + m_lCellHeight + " border='0' />");
                       }

                       // Images of zero width are skipped, so a cell with a whole-number remainder
                       // gets a single image.
                       if(l2 != 0){
                          objWriter.Write("<img src='images/whitedot.gif' width=" + l2 + " height=" + m_lCellHeight + " border='0' />");
                       }
                    }
                } 
                else {
                    objWriter.Write("<img src='images/whitedot.gif' width="+m_lCellWidth+" height="+m_lCellHeight+" border='0' />");
                }
                // Moves the remainder on to the next cell. For 2.5 it goes 1.5, 0.5, -0.5, so the
                // cells after the third are drawn all white.
                dRating -= 1;
                objWriter.Write("</td>");

            }
            objWriter.Write("</tr>");
            objWriter.Write("</table>");
            if(m_bShowRatingText) {
               // The possible total is MaxRating times Votes: 5 × 20 = 100 in the example, next to
               // a Score of 50.
               objWriter.Write("<p>Adventure Works Rating " + m_fScore.ToString() + 
                 " out of a possible " + (m_lMaxRating * m_lVotes) + "</p>");
            }
        }

        /// <summary>
        /// Called by Render when Votes is 0, which also keeps Render from dividing by zero.
        /// </summary>
        protected void NoRating(HtmlTextWriter objWriter)
        {
            objWriter.Write("<p>No votes for this item yet</p>");
        }

        /// <summary>
        /// sError is written into the markup exactly as passed.
        /// </summary>
        protected void RaiseError(HtmlTextWriter objWriter, String sError)
        {
            objWriter.Write("<p>Error:" + sError + "</p>");
        }
    }
}
