/*
 * Holds one current state object and forwards Update to it. Assigning a different state runs Leave
 * on the old one and Enter on the new one, logging each; assigning the same instance does nothing.
 */
using System;
using UnityScript.Lang;
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.
#pragma warning disable 0162 // unreachable code.
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0067 // event never invoked

[Serializable]
public class FSM {
	private _State _state;
	
	public virtual _State state{
		get { return _state;}
		set 
		{
			if( _state != value){
				if( null != _state){
					sLog.writeln( new Object[]{_state,"Leave"});
					_state.Leave();
					}
				// Set between the two calls, so Leave runs while the old state is still current
				// and Enter runs after the switch.
				_state = value;
				if( null != _state){
					sLog.writeln( new Object[]{_state,"Enter"});
					_state.Enter();
					}
			
				}
			}
		}
	
	
	public  virtual void Update (){
		
		if( null != state ) state.Update();
		
		}
	[Serializable]
	public class _State{
		
		public  virtual void Enter (){
		// virtual
		}
		
		public  virtual void Leave (){
		// virtual
		}
		
		public  virtual void Update (){
		// virtual
		}
	}

}
