/*
 * Pairs an Id with the approval status to set for it.
 */
using System;
namespace SolsaNo.DTO
{
    public class SetRecipeApprovalStatusDto
    {
        public Guid Id { get; set; }
        public ApprovalStatus Status { get; set; }
    }
}
