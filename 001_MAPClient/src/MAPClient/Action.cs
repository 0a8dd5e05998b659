using System; 


namespace MAPClient 
{ 
	/// <summary>
	/// Wraps a callback, with or without an argument array, so it can be handed off and run later,
	/// e.g. on the UI thread.
	/// </summary>
	public class Action 
	{ 
		public delegate void ActionDelegate();
		public delegate void ParameterizedActionDelegate(object []parameters); 
		/** 
		 * Holds a value for use in the ActionQueue 
		 */ 
		private int priority; 
		/** 
		 * The code to execute when the action has no parameters. 
		 */ 
		private ActionDelegate doAction; 
    private ParameterizedActionDelegate parameterizedDoAction; 
		/** 
		 * If true, parameterizedDoAction is executed with invokeParams. 
		 * Else, doAction is executed. 
		 */ 
		private bool hasParams; 

		/** 
		 * If we have to execute the parameterizedDoAction (hasParams is true), We should use these 
		 * parameters as the invoke parameters. 
		 */ 
		private object[] invokeParams = new object[0]; 
		/** 
		 * Constructor when the action has no arguments. 
		 */ 
		public Action(ActionDelegate doAction) 
		{ 
			this.doAction = doAction; 
			hasParams = false; 
		} 

		/** 
		 * Constructor when the action takes arguments. 
		 */ 
		public Action(ParameterizedActionDelegate doAction,object[] parameters)
		{ 
			parameterizedDoAction = doAction; 
			// The array is kept by reference, so caller changes made before the action runs are
			// seen.
			invokeParams = parameters; 
			hasParams = true;
		} 
		/** 
		 * Gets or sets the priority of this action. 
		 */ 
		public int Priority 
		{ 
			get 
			{ 
				return priority; 
			} 
			set 
			{ 
				priority = value;
			} 
		} 

    /// <summary>
    /// Only the delegate set by the chosen constructor is non-null. hasParams picks which one runs.
    /// </summary>
    public void PerformAction()
    {
      if (hasParams)
      {
        parameterizedDoAction.Invoke(invokeParams);
      }
      else
      {
        doAction.Invoke();
      }

    }
	} 
} 
