// Stand-in for the KZ host's ManagersCommon (TelnoVik.KZ): the bundle of host services the add-in's managers share.
using System;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.OfficeInterop;
using XMachineLib;

namespace TelnoVik.KZ
{
    public class ManagersCommon
    {
        private readonly IKZ _kz;
        private IOptions _options;
        private IReferences _references;
        private IEnterpriseList _enterpriseList;
        private ILsList _lsList;
        private IXMachine _xMachine;
        private IKTableManager _kTableMgr;
        private IUserInteraction _userInteraction;
        private IOfficeService _officeService;
        private IScriptService _scriptService;

        public ManagersCommon(IOptions options, IReferences references, IEnterpriseList enterpriseList, ILsList lsList,
            IXMachine xMachine, IKTableManager kTableMgr, IUserInteraction userInteraction, IOfficeService officeService,
            IScriptService scriptService)
        {
            _options = options;
            _references = references;
            _enterpriseList = enterpriseList;
            _lsList = lsList;
            _xMachine = xMachine;
            _kTableMgr = kTableMgr;
            _userInteraction = userInteraction;
            _officeService = officeService;
            _scriptService = scriptService;
        }

        /// <summary>Each service is asked of the host on first use.</summary>
        internal ManagersCommon(IKZ kz)
        {
            _kz = kz ?? throw new ArgumentNullException(nameof(kz));
        }

        public IOptions Options => _options ?? (_options = _kz.GetService<IOptions>());
        public IReferences References => _references ?? (_references = _kz.GetService<IReferences>());
        public IEnterpriseList EnterpriseList => _enterpriseList ?? (_enterpriseList = _kz.GetService<IEnterpriseList>());
        public ILsList LSList => _lsList ?? (_lsList = _kz.GetService<ILsList>());
        public IScriptService ScriptService => _scriptService ?? (_scriptService = _kz.GetService<IScriptService>());
        public IXMachine XMachine => _xMachine ?? (_xMachine = ScriptService.GetXMachine());
        public IKTableManager KTableMgr => _kTableMgr ?? (_kTableMgr = _kz.GetService<IKTableManager>());
        public IUserInteraction UserInteraction => _userInteraction ?? (_userInteraction = _kz.GetService<IUserInteraction>());
        public IOfficeService OfficeService => _officeService ?? (_officeService = _kz.GetService<IOfficeService>());
    }

    public static class ManagersCommonHelper
    {
        public static ManagersCommon CreateManagersCommon(IKZ kz)
        {
            return new ManagersCommon(kz);
        }
    }
}
