/*
 * Response whose performance record is tagged with the use-case entity type.
 */
using Common.DataObject;

namespace Common
{
    public class UseCaseResponseType : MyAbstractResponseType
    {
        public UseCaseResponseType()
            : base(EntityTypeEnum.UseCase)
        { }
    }
}
