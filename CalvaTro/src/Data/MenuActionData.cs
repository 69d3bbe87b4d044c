/*
 * Holds one menu action: the module it targets, its parameter string and its action kind. The
 * three-argument constructor parses the action kind from text through GetActionType.
 */
namespace CalvaTro.Data
{
	internal class MenuActionData
	{
		private string moduleId;
		private string parameters;
        private MenuActionType actionType;

		public MenuActionData()
		{}

        public MenuActionData(string action, string parameters, string toolId)
		{
			ActionType = GetActionType(action);

			Parameters = parameters;
			ModuleId = toolId;
		}

		public string ModuleId
		{ 
			get { return moduleId; } 
			set { moduleId = value; } 
		}
		public string Parameters
		{ 
			get { return parameters; } 
			set { parameters = value; } 
		}

		public MenuActionType ActionType
		{
			get { return actionType; }
			set { actionType = value; }
		}

		// METODE PER TRADUIR DE STRING A MenuActionType
		public static MenuActionType GetActionType(string action)
		{
			// Matching ignores case, so "Execute" and "EXECUTE" both give Execute. Any other text,
			// including null, falls through to None.
			if (string.Compare(action, "select", true) == 0) return MenuActionType.Select;
			if (string.Compare(action, "call", true) == 0) return MenuActionType.Call;
			if (string.Compare(action, "execute", true) == 0) return MenuActionType.Execute;
			if (string.Compare(action, "exit", true) == 0) return MenuActionType.Exit;
			return MenuActionType.None;
		}

		

    }

}
