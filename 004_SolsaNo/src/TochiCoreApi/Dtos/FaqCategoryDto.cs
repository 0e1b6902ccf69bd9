using System;
using System.Collections.Generic;

namespace TochiCoreApi.Dtos
{
    /// <summary>
    /// A titled group of questions and answers.
    /// </summary>
    public class FaqCategoryDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public List<FAQQuestionDto> Questions { get; set; }
    }
}
