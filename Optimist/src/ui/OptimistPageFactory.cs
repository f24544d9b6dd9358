/*
 * Hands out the application's pages, creating each kind on first request and keeping it in a
 * static field. Later calls return the same control and ignore the app argument they pass. The two
 * list pages get a unit formatter and the app's calculator, and are registered with the app as
 * print engines at creation. GetProblemPageType tells which page a validation problem belongs to.
 */
namespace Optimist.ui
{
    using System;
    using Gettext.Cs;
    using Optimist.Util;

    internal class OptimistPageFactory
    {
        private static ucOptimInput m_PieceInput;
        private static ucProject m_ProjectInput;
        private static ucCutList m_SawinglistResult;
        /// <summary>
        /// Declared as ucCutList but holds a ucOrderlist; the assignment below shows that
        /// ucOrderlist derives from ucCutList.
        /// </summary>
        private static ucCutList m_OrderlistResult;

        internal static OptimistPage CreatePage(OptimistPage.EnumPageType pageType, Optimist.Class.IApplication app)
        {
            switch (pageType)
            {
                case OptimistPage.EnumPageType.Project:
                    if (m_ProjectInput == null)
                    {
                        m_ProjectInput = new ucProject(app.Configuration);
                    }

                    return m_ProjectInput;
                case OptimistPage.EnumPageType.Stukken:
                    if (m_PieceInput == null)
                    {
                        m_PieceInput = new ucOptimInput(app);
                    }

                    return m_PieceInput;
                case OptimistPage.EnumPageType.Zaaglijst:
                    if (m_SawinglistResult == null)
                    {
                        m_SawinglistResult = new ucCutList();
                        m_SawinglistResult.LengthFormatter = new UnitFormatter(app.Configuration.UnitSettings);
                        m_SawinglistResult.OptimistCalculator = app.OptimistCalculator;
                        // Registration happens only inside the null check, so the page is added as
                        // a print engine once, however often it is requested.
                        app.AddPrintEngine(m_SawinglistResult);
                    }

                    return m_SawinglistResult;
                case OptimistPage.EnumPageType.Bestellijst:
                    if (m_OrderlistResult == null)
                    {
                        m_OrderlistResult = new ucOrderlist();
                        m_OrderlistResult.LengthFormatter = new UnitFormatter(app.Configuration.UnitSettings);
                        m_OrderlistResult.OptimistCalculator = app.OptimistCalculator;
                        app.AddPrintEngine(m_OrderlistResult);
                    }

                    return m_OrderlistResult;
                default:
                    // EnumPageType.None also lands here, so a None returned by GetProblemPageType
                    // must not be passed to CreatePage. The message text is passed through
                    // Strings.T.
                    throw new ApplicationException(Strings.T("Onbekend pagina type."));
            }
        }

        internal static OptimistPage.EnumPageType GetProblemPageType(Optimist.ValidationProblem validationProblem)
        {
            switch (validationProblem.ProbleemType)
            {
                case Optimist.ValidationProblem.Problem_Type.NoTradelength:
                case Optimist.ValidationProblem.Problem_Type.PieceLongerThanTradelength:
                case Optimist.ValidationProblem.Problem_Type.PieceToLong:
                case Optimist.ValidationProblem.Problem_Type.InvalidTradelength:
                case Optimist.ValidationProblem.Problem_Type.PieceQtyNegative:
                case Optimist.ValidationProblem.Problem_Type.TradeLengthToLong:
                case Optimist.ValidationProblem.Problem_Type.UnusableToLong:
                case Optimist.ValidationProblem.Problem_Type.InvalidBundle:
                case Optimist.ValidationProblem.Problem_Type.InvalidRestLength:
                case Optimist.ValidationProblem.Problem_Type.ToManyTradelengths:
                case Optimist.ValidationProblem.Problem_Type.ToManyRestTargets:
                case Optimist.ValidationProblem.Problem_Type.InvalidConnectionSavings:
                    // Each listed problem kind maps to the Stukken page; every other kind returns
                    // None.
                    return OptimistPage.EnumPageType.Stukken;
                default:
                    return OptimistPage.EnumPageType.None;
            }
        }
    }
}
