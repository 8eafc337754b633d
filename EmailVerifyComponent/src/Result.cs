namespace EmailVerifyComponent
{
    //
    // Summary:
    //     Represents the verification result for a particular email
    public class Result : IResult
    {
        /// <summary>
        /// These are plain backing fields with no validation. Any int, including negatives, and any
        /// string or null pass straight through the properties.
        /// </summary>
        private int code;
        private string description;
        private string log;
        private string name;
        /// <summary>
        /// The server's reply code is stored independently of Code, and neither value is derived
        /// from the other.
        /// </summary>
        private int smtpCode;
        private string smtpMessage;

        //
        // Summary:
        //   Gets or sets the output code
        public int Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }

        //
        // Summary:
        //   Gets or sets the Description
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        //
        // Summary:
        //   Gets or sets the Log
        public string Log
        {
            get
            {
                return log;
            }
            set
            {
                log = value;
            }
        }

        //
        // Summary:
        //   Gets or sets the Name
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        //
        // Summary:
        //   Gets or sets the SMTP code.
        public int SMTPCode
        {
            get
            {
                return smtpCode;
            }
            set
            {
                smtpCode = value;
            }
        }

        //
        // Summary:
        //   Gets or sets the SMTP message.
        public string SMTPMessage
        {
            get
            {
                return smtpMessage;
            }
            set
            {
                smtpMessage = value;
            }
        }

        //
        // Summary:
        //   Initializes a new instance of the EmailVerifyComponent.Result class
        public Result()
        {
            // Every field is set explicitly so a fresh record never hands back null text. The
            // setters do no checking, though, so null can still be stored later.
            code = 0;
            description = string.Empty;
            log = string.Empty;
            name = string.Empty;
            smtpCode = 0;
            smtpMessage = string.Empty;
        }
    }
}
