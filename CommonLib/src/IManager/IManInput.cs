using System.Collections.Generic;

namespace CommonLib.IManager
{
    /// <summary>What a manager offers another: its type and a way to hand it a request.</summary>
    public interface IManInput
    {
        MAN_TYPE ManType { get; }

        int Request(RequestObj reqObj);
    }

    /// <summary>
    /// A manager's input as given to another manager. AcceptInput maps it to the other manager's
    /// input; responses, events and media then go back through that input's delegates.
    /// </summary>
    public abstract class IManInputSink : IManInput
    {
        protected MAN_TYPE m_nManType;
        protected IManInput m_Input;

        public DeleOnResponse m_deleOnResponse;
        public DeleOnEvent m_deleOnEvent;
        public DeleOnMedia m_deleOnMedia;

        public MAN_TYPE ManType
        {
            get { return m_nManType; }
        }

        public abstract int Request(RequestObj reqObj);

        public int AcceptInput(IManInput input)
        {
            m_Input = input;
            return 0;
        }

        public int OnResponse(RequestObj resObj)
        {
            IManInputSink input = m_Input as IManInputSink;
            if (input == null || input.m_deleOnResponse == null)
                return -1;
            return input.m_deleOnResponse(resObj);
        }

        public int OnEvent(EventObj evtObj)
        {
            IManInputSink input = m_Input as IManInputSink;
            if (input == null || input.m_deleOnEvent == null)
                return -1;
            return input.m_deleOnEvent(evtObj);
        }

        public int OnMedia(MediaObj medObj)
        {
            IManInputSink input = m_Input as IManInputSink;
            if (input == null || input.m_deleOnMedia == null)
                return -1;
            return input.m_deleOnMedia(medObj);
        }
    }

    /// <summary>An input sink whose request, response, event and media handling are given as delegates.</summary>
    public class ManInputSink : IManInputSink
    {
        private DeleRequest m_deleRequest;

        public ManInputSink(MAN_TYPE manType, DeleRequest deleRequest, DeleOnResponse deleOnResponse, DeleOnEvent deleOnEvent, DeleOnMedia deleOnMedia)
        {
            m_nManType = manType;
            m_deleRequest = deleRequest;
            m_deleOnResponse = deleOnResponse;
            m_deleOnEvent = deleOnEvent;
            m_deleOnMedia = deleOnMedia;
        }

        public override int Request(RequestObj reqObj)
        {
            return m_deleRequest(reqObj);
        }
    }
}

namespace CommonLib
{
    using CommonLib.IManager;

    /// <summary>
    /// Base of every manager. m_lstInputSink holds the inputs this manager has given to the
    /// managers joined to it with AcceptInput.
    /// </summary>
    public abstract class BaseMan
    {
        protected MAN_TYPE m_nManType;
        public List<IManInputSink> m_lstInputSink = new List<IManInputSink>();

        public MAN_TYPE ManType
        {
            get { return m_nManType; }
        }

        public abstract int StartService();
        public abstract int StopService();
        public abstract int PauseService();
        public abstract int ContinueService();
        public abstract int AcceptInput(IManInput input);
        public abstract int Request(RequestObj reqObj);
    }
}
