// Stand-in for the game server; not the real server.

namespace GameServerStandIn
{
	/// <summary>The tutorial's progress: CS_Tutorial (a save point, TT_Save, or the end), CS_Tutorial_Reset.</summary>
	public static class TutorialProgress
	{
		public static void Register(Server server)
		{
			server.On<CS_Tutorial>(MSG_COMMAND.CS_TUTORIAL, OnTutorial);
			server.On<CS_Tutorial_Reset>(MSG_COMMAND.CS_TUTORIAL_RESET, OnReset);
		}

		/// <summary>
		/// Stores the step reached (TutorialManager.c_nCompleteStep when done), which the next login starts from; the
		/// scout's save gives its draw again.
		/// </summary>
		static void OnTutorial(Session s, CS_Tutorial msg)
		{
			s.User.Tutorial = (ushort)msg.value;
			s.User.TutorialDrawn = false;
			SC_Tutorial reply = Wire.New<SC_Tutorial>();
			reply.value = s.User.Tutorial;
			s.Send(MSG_COMMAND.SC_TUTORIAL, reply);
		}

		/// <summary>Starts the tutorial over at the next login (result 0); the starter cards stay.</summary>
		static void OnReset(Session s, CS_Tutorial_Reset msg)
		{
			s.User.Tutorial = 0;
			s.Send(MSG_COMMAND.SC_TUTORIAL_RESET, Wire.New<SC_Tutorial_Reset>());
		}
	}
}
