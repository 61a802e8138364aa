/*
 * A lazily created singleton on LogicBase that adds no behaviour of its own.
 */
namespace Game.GameLogic {
	public class InternalTestLogic : LogicBase {
		private static InternalTestLogic instance;
		public static InternalTestLogic Instance(){
			if(instance==null){
				instance=new InternalTestLogic();
			}
			return instance;
		}
		public InternalTestLogic () {}
	}
}
