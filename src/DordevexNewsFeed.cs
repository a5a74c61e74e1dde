/*
 * Fetches news from the online service and writes it into one Text element, each item shown as its
 * subject, date and message.
 */
using System.Collections.Generic;
using Combu;
using UnityEngine;
using UnityEngine.UI;

    public class DordevexNewsFeed : MonoBehaviour
    {
        /// <summary>
        /// A reference to a UI.Text element on which News is displayed
        /// </summary>
        public Text NewsText;

        public void NewsLoad()
        {
            // The callback runs later. An error message takes priority over any entries, and an
            // empty result shows "List is empty".
            News.Load(1, 3, delegate (News[] news, int count, int pagesCount, string error)
            {
                if (!string.IsNullOrEmpty(error))
                {
                    NewsText.text = error;
                    return;
                }

                if (news.Length == 0)
                {
                    NewsText.text = "List is empty";
                    return;
                }

                // The text is rebuilt from empty, so repeated calls, such as on login and again in
                // Start, do not append duplicates.
                NewsText.text = string.Empty;
                for (int i = 0; i < news.Length; i++)
                {
                    if (i > 0)
                    {
                        // Items are separated by a blank line, and each item has a blank line
                        // between its header and its message.
                        NewsText.text += "\n\n";
                    }
                    // The date appears as the day, the full month name and a four-digit year.
                    NewsText.text += string.Format("{0} - {1}\n\n{2}", news[i].subject, news[i].date.ToString("d MMMM yyyy"), news[i].message);
                }
            });
        }

    }
