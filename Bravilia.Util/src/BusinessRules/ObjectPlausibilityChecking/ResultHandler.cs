/*
 * Shows a set of plausibility check results in a ResultsForm, but does nothing if the set is empty
 * or if pass results are not wanted and every result passed.
 */
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.Results;
using Bravilia.Util.BusinessRules.ObjectPlausibilityChecking.ResultHandling;

namespace Bravilia.Util.BusinessRules.ObjectPlausibilityChecking
{
	/// <summary>
	/// Decides how results of plausibility checks are handled
	/// </summary>
	public sealed class ResultHandler
	{
		/// <summary>
		/// Do NOT instantiate!
		/// </summary>
		private ResultHandler()
		{
		}

        /// <summary>
        /// For three results that all have status Pass and showPassResults false, the method
        /// returns without a form. One non-Pass result among them is enough to show all three,
        /// passes included.
        /// </summary>
        public static void Handle(ResultSet results, bool showPassResults)
        {
            if (results.Count > 0)
            {
                if (!showPassResults)
                {
                    bool somethingToDo = false;
                    foreach (Result r in results)
                        if (r.Status != ResultStatus.Pass)
                            somethingToDo = true;
                    if (!somethingToDo)
                        return;
                }

                // The using block disposes the form once ShowResultSet returns.
                using (ResultsForm resultsForm = new ResultsForm())
                {
                    resultsForm.ShowResultSet(results);
                }
            }
        }
	}
}
