/*
 * Gives COM callers a late-bound entry point for printing the average-income certificate. The
 * constructor pulls options, references, the script machine and script service from the
 * application, and builds an Office service. Each print call creates a fresh AverageIncomePrinter
 * with these, and shows any failure or exception in an error box instead of returning it.
 */
using System;
using System.Runtime.InteropServices;
using CSharpFunctionalExtensions;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using TelnoVik.KZ.Forms;

namespace TelnoVik.KZ.COM.Reporting.AverageIncomeForEmploymentService;

[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
public class AverageIncomePrintHelper
{
    private readonly KZApp _kzApp;
    private readonly IReferences _references;
    private readonly IOptions _options;
    private readonly TelnoVik.KZ.OfficeInterop.IOfficeService _officeService;
    private readonly XMachineLib.IXMachine _xMachine;
    private readonly IScriptService _scriptService;

    public AverageIncomePrintHelper(KZApp kzApp)
    {
        _kzApp = kzApp;
        _options = _kzApp.GetService<IOptions>();
        _references = _kzApp.GetService<IReferences>();
        // Both the script machine and _scriptService come from the same IScriptService lookup.
        _xMachine = _kzApp.GetService<IScriptService>().GetXMachine();
        _officeService = OfficeHelper.CreateOfficeService(_options, null);
        _scriptService = _kzApp.GetService<IScriptService>();
    }

    /// <summary>
    /// Errors never reach the COM caller: a failed Result and a thrown exception both end up in
    /// MsgBox.ShowError.
    /// </summary>
    public void PrintAverageIncome(object table, int idOrg)
    {
        try
        {
            new AverageIncomePrinter(_options, _references, _officeService, _xMachine, _scriptService)
                .Print(table, idOrg)
                .OnFailure(s => MsgBox.ShowError(s));
        }
        catch (Exception ex)
        {
            MsgBox.ShowError(ex.Message);
        }
    }
}
